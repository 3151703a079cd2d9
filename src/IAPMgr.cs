/*
 * Sets up and runs in-app purchases through the MadIAP wrapper. A lazily created singleton
 * registers ten consumable products, using .vip store ids when globalVal.googlePlus is set. It
 * points MadIAP at a remote service and registers callbacks for request errors and for unconsumed
 * purchases. Restore results are mapped back to Shop buy methods by product name. clickBuyIAP buys
 * only after the store is available and the save data passes CheckValid, and it tags the purchase
 * with the social user id.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections;
using System.Collections.Generic;

using Security.Cryptography;

public class IAPMgr : MonoBehaviour
{
	static	private IAPMgr          _instance;

	/// <summary>
	/// Product ids reported by MadIAP as bought but not yet consumed, appended by
	/// onNotiNotYetConsume. Empty ids are skipped; duplicates are not filtered.
	/// </summary>
	public List<string> _notYetConsumeIdList = new List<string>();
	/// <summary>
	/// With no instance yet, the getter builds a GameObject carrying this component. Awake runs
	/// during that construction and sets _instance, and GetComponent returns the same object.
	/// </summary>
	public static IAPMgr instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GameObject("IAPMgr", typeof(IAPMgr)).GetComponent<IAPMgr>();
			}

			return  _instance;
		}
	}

	void Awake()
	{
		// Each new instance overwrites the previous reference; none is destroyed.
		_instance = this;
	}

	void Start()
	{
		Debug.Log ("iosLog! iapMgr");

		// GameManager initialization is triggered from this Start.
		GameManager.Instance.Init ();

		// Kept across scene loads, so the instance methods registered with MadIAP below keep a
		// live target.
		DontDestroyOnLoad (this.gameObject);
	}

	/// <summary>
	/// Expression-bodied, so PunchServer.Url is evaluated again on every access.
	/// </summary>
	static string url => PunchServer.Url("https://pf.examplestudio.example");
	const int ivSize = 32;
	public const string serviceName = "punch";
	public const string ralvarenKey = "YOUR_SERVICE_KEY";
	/// <summary>
	/// clickBuyIAP returns early while MadIAP.available is false. Example: with googlePlus set,
	/// jewel1 maps to store id jewel1.vip; otherwise it maps to jewel1. Every entry is tagged
	/// StoreType.GOOGLE, while initProducts receives globalVal.madIapStoreType.
	/// </summary>
	public void initProductList(MadIAP.InitDelegate InitDelegate)
	{
		MadIAP.PurchaseProductInfo productInfo = new MadIAP.PurchaseProductInfo( ProductType.Consumable );
		MadIAP.StoreType storeType = globalVal.madIapStoreType;
		if( globalVal.googlePlus )
		{
			productInfo.addProductInfo( "jewel1", "jewel1.vip", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "jewel2", "jewel2.vip", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "jewel3", "jewel3.vip", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "jewel4", "jewel4.vip", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "jewel5", "jewel5.vip", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "jewel6", "jewel6.vip", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "skin2",     "skin2.vip", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "superset1", "superset1.vip", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "superset2", "superset2.vip", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "autotouch", "autotouch.vip", MadIAP.StoreType.GOOGLE);
		}
		else
		{
			productInfo.addProductInfo( "jewel1", "jewel1", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "jewel2", "jewel2", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "jewel3", "jewel3", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "jewel4", "jewel4", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "jewel5", "jewel5", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "jewel6", "jewel6", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "skin2",     "skin2", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "superset1", "superset1", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "superset2", "superset2", MadIAP.StoreType.GOOGLE);
			productInfo.addProductInfo( "autotouch", "autotouch", MadIAP.StoreType.GOOGLE);
		}

		IDictionary<ProductType, MadIAP.PurchaseProductInfo> productTypeInfo = new Dictionary<ProductType, MadIAP.PurchaseProductInfo>();
		productTypeInfo.Add(ProductType.Consumable, productInfo);

		MadIAP.instance.initProducts( storeType, productTypeInfo, InitDelegate, onNotiNotYetConsume);
		MadIAP.instance.setRalvarenService( url, serviceName, ralvarenKey );
		MadIAP.instance.setErrorDelegate(onRalvarenRequestError);
	}

	private void onRalvarenRequestError(int reqId, int statusCode, string msg)
	{
		if( reqId == -1 )
		{

		}

		// A 403 from the service closes the app; other status codes have no effect here.
		if( statusCode == 403 )
		{
			Application.Quit();
		}
	}

	private void onNotiNotYetConsume( string notYetConsumeId)
	{
		Debug.Log("onNotiNotYetConsumeResult : " +notYetConsumeId);
		if(notYetConsumeId.Length > 0)
		{
			_notYetConsumeIdList.Add( notYetConsumeId );
		}
	}



	/// <summary>
	/// iap SDK 사용하여 Product 정보
	/// </summary>
	/// <returns>The iap product metadata.</returns>
	/// <param name="iapName">Iap name.</param>
	public ProductMetadata getIAPProductMetadata(string iapName)
	{
		Debug.Log("iap getIAPProductMetadata start  iapName : "+iapName) ;

		// Looks the name up directly in MadIAP and returns its result unchanged.
		ProductMetadata productMetadata = MadIAP.instance.getProductInfo( iapName );	

		return productMetadata;
	}

	//Android
	public void restoreBtn()
	{
		// Restore starts before restoreCheck is registered through InitRestore, and the restore
		// button hides at once. It reappears only when restoreCheck reports failure.
		MadIAP.instance.RestorePurchases ();
		MadIAP.instance.InitRestore (restoreCheck);

		GameManager.Instance.restoreObj.SetActive (false);
	}

	void restoreCheck(bool success)
	{
		Debug.Log ("test!!!!  restoreCheck success : " + success);
		if (success) 
		{
			DataManager.Instance.restore = true;
			DataManager.Instance.SaveData (DataManager.Instance.restore, "restore");

			string restoreCheckProductName = string.Empty;
			for (int i = 0; i < MadIAP.instance._restoreProductList.Count; i++) 
			{
				restoreCheckProductName = MadIAP.instance._restoreProductList[i];
				Debug.Log ("test!!!!  restoreCheck ProductId : " + restoreCheckProductName);

				// Each restored name replays its Shop buy method with true. skin2 maps to
				// iapSpecialSetBuy and superset1 and superset2 to the skin set methods, while
				// autotouch or unknown names match no branch.
				if (restoreCheckProductName == "jewel1") {
					Shop.instance.iapJewel1Buy (true);
				} else if (restoreCheckProductName == "jewel2") {
					Shop.instance.iapJewel2Buy (true);
				} else if (restoreCheckProductName == "jewel3") {
					Shop.instance.iapJewel3Buy (true);
				} else if (restoreCheckProductName == "jewel4") {
					Shop.instance.iapJewel4Buy (true);
				} else if (restoreCheckProductName == "jewel5") {
					Shop.instance.iapJewel5Buy (true);
				} else if (restoreCheckProductName == "jewel6") {
					Shop.instance.iapJewel6Buy (true);
				} else if (restoreCheckProductName == "skin2") {
					Shop.instance.iapSpecialSetBuy (true);
				} else if (restoreCheckProductName == "superset1") {
					Shop.instance.iapSkinSet1Buy (true);
				} else if (restoreCheckProductName == "superset2") {
					Shop.instance.iapSkinSet2Buy (true);
				}
			}
		} else 
		{
			GameManager.Instance.restoreObj.SetActive (true);
		}
	}

	/// <summary>
	/// iap product Check
	/// </summary>
	public void clickBuyIAP(string productName, MadIAP.BuyDelegate buyDelegate)
	{
		// Returns quietly while the store is not initialized; only the log records it.
		if( false == MadIAP.instance.available )
		{
			Debug.Log("not yet store initialize");
			Debug.Log("try again initialize");
			return;
		}
			
		// When save data fails CheckValid, the GPGSManager result box shows a localized title and
		// message instead of starting a purchase.
		if( false == JsonTest.instance.GetSaveData().CheckValid() )
		{
			GPGSManager.instance.ResultBox.SetActive (true);
			GPGSManager.instance.TitleLabel.text = DataManager.Instance.GetLanguage (DataManager.COMMON_LANGUAGE_DICTIONARY_TABLE.TEXT_494);
			GPGSManager.instance.stateText.text = DataManager.Instance.GetLanguage (DataManager.COMMON_LANGUAGE_DICTIONARY_TABLE.TEXT_498);
			return;
		}
			
		string userId = string.Empty;

		userId = NuclickerSocial.instance.getGpgUserId ();

		// userId is set on MadIAP before buyProduct, so the purchase request carries the current
		// social id.
		MadIAP.instance.userId = userId;

		MadIAP.instance.buyProduct( productName, buyDelegate );
	}
}
