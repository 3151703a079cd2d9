/*
 * Drives a sample purchase screen. It registers two consumable products per store with MadIAP, and
 * once initialization reports success it fills a dropdown with each product's localized title and
 * price. Clicking the panel's button buys the selected entry. Product ids that MadIAP reports as
 * not yet consumed go into a list that a polling coroutine works through one at a time, and only
 * after initialization has completed. The coroutine asks MadIAP to consume the head of the list,
 * and the result callback removes that id and stops polling once the list is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class MadIAPSample : MonoBehaviour {
	public Dropdown _dropDown;
	private string _ralvarenReqUrl = PunchServer.Url("https://pf.synorio.example");
	private string _ralvarenServiceName = "madTest";
	private string _ralvarenKey = "12345";

	/// <summary>
	/// Queue of pending consumption ids. The coroutine always sends index 0, and
	/// onNotYetConsumeResult removes an id only on success, so an id that fails stays at the head
	/// and is sent again.
	/// </summary>
	public List<string> _notYetConsumeIdList = new List<string>();

	/// <summary>
	/// Set only after a successful init. Until then runNotYetConsum waits in 0.05 second steps, so
	/// ids reported early are held in the list.
	/// </summary>
	private bool _iapInitComplete;

	private string[] _productId;

	/// <summary>
	/// Id currently sent for consumption; it is cleared only on a successful result.
	/// </summary>
	private string _runNotYetConsumeId;

	void Awake() {
		//google play 
		initProductList();
	}

    void initProductList(){
		Debug.Log("MadIAPSample.initProductList()");
        MadIAP.PurchaseProductInfo consumableProductInfo = new MadIAP.PurchaseProductInfo(ProductType.Consumable);

        // Each key, item0 and item1, is registered once for GOOGLE and once for IOS, with a
        // different product id for each store.
        consumableProductInfo.addProductInfo("item0", "cartoon_g30000", MadIAP.StoreType.GOOGLE);
        consumableProductInfo.addProductInfo("item1", "cartoon_g05000", MadIAP.StoreType.GOOGLE);

        consumableProductInfo.addProductInfo("item0", "dungeon_g05000", MadIAP.StoreType.IOS);
        consumableProductInfo.addProductInfo("item1", "dungeon_g30000", MadIAP.StoreType.IOS);

        IDictionary<ProductType, MadIAP.PurchaseProductInfo> productInfoDicts = new Dictionary<ProductType, MadIAP.PurchaseProductInfo>();
        productInfoDicts.Add(ProductType.Consumable, consumableProductInfo);
        // Initialization gets the GOOGLE store and two callbacks: oninitProductResult for the
        // outcome and onNotiNotYetConsume for each pending id.
        MadIAP.instance.initProducts(MadIAP.StoreType.GOOGLE, productInfoDicts, oninitProductResult, onNotiNotYetConsume);
        MadIAP.instance.setRalvarenService(_ralvarenReqUrl, _ralvarenServiceName, _ralvarenKey);
		MadIAP.instance.setCheckApply(true, "YOUR_DEVICE_HASH_KEY");
		MadIAP.instance.setErrorDelegate(onRalvarenRequestError);
    }

	private void onRalvarenRequestError(int reqId, int statusCode, string msg) {
		NotiPopup.create("플랫폼 서비스 요청실패(DsHttpsObject)", msg, () => {
  			Debug.Log("fail popup close");
  		});
	}
    
    /// <summary>
    /// On failure the buy button is still wired, but _productId stays null, so a click goes to the
    /// retry path in clickBuyBtn instead of buying.
    /// </summary>
    private void oninitProductResult(bool success) {
		Debug.Log("MadIAPSample.oninitProductResult : " + success);
		showInitializeNotiPopup(success);
        if(!success) {
        	initBuyButton();
        	return;
        }

        _productId = MadIAP.instance.getProductIdList();
        initDropdown();
        initBuyButton();
		_iapInitComplete = true;
    }
    
	private void onNotiNotYetConsume(string notYetConsumeId) {
		Debug.Log("MadIAPSample.onNotiNotYetConsume()");
		if (!string.IsNullOrEmpty(notYetConsumeId)) {
			Debug.Log("MadIAPSample.onNotiNotYetConsume : " + notYetConsumeId);
			_notYetConsumeIdList.Add(notYetConsumeId);
		}

		// The coroutine is started by name so that StopCoroutine with the same name in
		// onNotYetConsumeResult can end it. It is started even when the reported id is empty,
		// and one already polling is stopped first, so one coroutine sends the queue's head.
		StopCoroutine("runNotYetConsum");
		StartCoroutine("runNotYetConsum");
	}

	private void onNotYetConsumeResult(bool success, string completeConsumeId) {
		Debug.Log("onNotYetConsumeResult() comeplete id : " + completeConsumeId);
		if (success) {
			if (_notYetConsumeIdList.Contains(completeConsumeId)) {
				_notYetConsumeIdList.Remove(completeConsumeId);
			}
			_runNotYetConsumeId = null;

			// Polling stops once every queued id is consumed; a later notification starts it
			// again.
			if (_notYetConsumeIdList.Count <= 0) {
				StopCoroutine("runNotYetConsum");
			}
		}
	}

	private IEnumerator runNotYetConsum() {
		while(true){
			Debug.Log("runNotYetConsum() notYetConsumeIdListCount : " + _notYetConsumeIdList.Count);
			if (!_iapInitComplete) {
				yield return new WaitForSeconds(0.05f);
				continue;
			}
			if (_notYetConsumeIdList.Count <= 0) {
				yield return new WaitForSeconds(0.05f);
				continue;
			}
			// When an earlier request has had no successful answer, the loop waits an extra half
			// second and then sends the head of the list again.
			if (_runNotYetConsumeId != null) {
				yield return new WaitForSeconds(0.5f);
			}

			_runNotYetConsumeId = _notYetConsumeIdList[0];
			Debug.Log("runNotYetConsum() request id : " + _runNotYetConsumeId);
			MadIAP.instance.notYetConsumeProduct(_runNotYetConsumeId, onNotYetConsumeResult);
			// The one second pause keeps requests to about one consumption call per second.
			yield return new WaitForSeconds(1f);
		}
	}

    private void initDropdown() {
        _dropDown.options.Clear();
        // Options are cleared first, so a repeated init leaves no duplicate entries. With no ids
        // the dropdown stays empty.
        if(_productId == null) return;
        
        List<Dropdown.OptionData> dataList = new List<Dropdown.OptionData>();
        for(int i = 0; i < _productId.Length; i ++){
            ProductMetadata pm = MadIAP.instance.getProductInfo(_productId[i]);
            // Each option reads as title - price. The option index equals the index in _productId,
            // which clickBuyBtn relies on.
            string key = string.Format("{0} - {1}", pm.localizedTitle, pm.localizedPriceString);
            
            Dropdown.OptionData data = new Dropdown.OptionData(key);
            dataList.Add(data);
        }
        _dropDown.AddOptions(dataList);
        _dropDown.RefreshShownValue();    
    }

    private void initBuyButton() {
        // Finds the button by its path under this object, so the path must match the scene
        // hierarchy. Each init result wires it anew, so the earlier listener goes first.
        Transform buyTransform = transform.Find("Panel/Button1");
        Button buyButton = buyTransform.GetComponent<Button>();
        buyButton.onClick.RemoveAllListeners();
        buyButton.onClick.AddListener(delegate { 
            clickBuyBtn(); 
        });
    }
    
    private void onSelectDropDownItem(int index) {
        Debug.Log("select : " + index);
        Debug.Log("value: " + _dropDown.value);
    }
    
    private void clickBuyBtn() {
        if(_productId == null) {
            Debug.Log("not yet store initialize");
            Debug.Log("try again initialize");
            // A click before a successful init starts initialization again instead of buying.
            initProductList();
            return;
        }
	    
		Debug.Log("click buy : " + _dropDown.value);
        // The dropdown's selected index picks the product id; for example, value 1 buys
        // _productId[1].
        MadIAP.instance.buyProduct(_productId[_dropDown.value], onBuy);
    }
    
    private void onBuy(bool success) {
        Debug.Log("buy " + success + " : " + _dropDown.value);
        showPurchaseNotiPopup(success);
    }

    private void showPurchaseNotiPopup(bool success) {
        GameObject showPopup = NotiPopup.create("결재결과", success ? "성공" : "실패", () => {
		});
    }

    private void showInitializeNotiPopup(bool success) {
        GameObject showPopup = NotiPopup.create("초기화결과", success ? "성공" : "실패", () => {
		});
    }
}
