using UnityEngine;
using System.Collections;
using Synorio;
using UnityEngine.UI;
using System.Collections.Generic;

public class DsCrossPromoSample : MonoBehaviour
{
	// request userInfo
	private SampleUserInfoMgr _userInfoMgr = null;

	// promotion button.
	public GameObject _btnPromo = null;

	// Text
	public Text _textPromoReward = null;
	// Text
	public Text _textGetReward = null;
	// Text
	public Text _textUserCash = null;

	// DS Cross Promotion.
	private DsCrossPromotion _dsPromotion = null;
	// ralvaren service Name
	private static readonly string DAERISERVICE_NAAME = "madTest"; 

	// start
	private void Awake()
	{
		_userInfoMgr = SampleUserInfoMgr.create();
		_userInfoMgr.login ();
	}

	// start
	private void Start ()
	{
		setTextUserCash ();
		// call promotion
		StartCoroutine(dsPromo());
	}

	// ds cross Promotion.
	IEnumerator dsPromo()
	{
		List<int> excludeList = _userInfoMgr.getDsPromotionCompleteKey ();

		_dsPromotion = DsCrossPromotion.create (
			DAERISERVICE_NAAME,
			DsCrossPromotion.Language.Kr,
			DsCrossPromotion.DSPromotionMarket.google,
			onDsPromotionReward
		);
		_dsPromotion.requestDsCrossPromotionInfo( excludeList, onDsCrossPromotionInfo ); // request cross promotion info

		yield break;
	}
		
	// request Promotion Info Callback
	private void onDsCrossPromotionInfo( ResDsPromotion res )
	{
		Debug.Log ("request promotion info success : " + res.success + ", info : " + res.info);
		if ( res.success == false )
		{	// fail
			Debug.Log ("request promotion fail info : " + res.failInfo + ", promoKey : " + res.promoKey);
			// Error, this application was already installed On terminal.
			if ( res.failInfo == -10 )
				_userInfoMgr.addDsPromotionKey( res.promoKey );
			// hide promotion reward icon
			_btnPromo.SetActive( false );
		}
		else
		{	// show promotion reward icon
			showPromoIcon( res.info );
		}
	}

	// Cross Promotion Reward click Callback.
	private void onDsPromotionReward( int promoKey, string reward )
	{
		Debug.Log("onDsPromotionReward promotion Key : " + promoKey + ", reward : " + reward );
		// give user reward
		_userInfoMgr.cash += int.Parse( reward );
		// add exclude list
		_userInfoMgr.addDsPromotionKey( promoKey );

		// set text to user cash
		showPromoReward( reward );
		// update text user cash
		setTextUserCash ();
		// hide promotion reward icon
		_btnPromo.SetActive( false );

		// request reward paid
		StartCoroutine( reqDsPromoRewardPaid(promoKey) );
	}

	// request reward paid
	private IEnumerator reqDsPromoRewardPaid( int promoKey )
	{
		Debug.Log("reqDsPromoRewardPaid promotion Key : " + promoKey );
		_dsPromotion.requestDsCrossPromotionRewardPaid (promoKey, null);
		yield break;
	}

	// view promotion icon
	private void showPromoIcon( string reward )
	{
		if ( string.IsNullOrEmpty( reward ) )
			return;
		_btnPromo.SetActive (true);
		_textPromoReward.text = "reward :" + reward;
	}

	// show promotion reward.
	private void showPromoReward( string reward )
	{
		_textGetReward.text = "reward :" + reward;
	}

	// onclick show DS CrossPromotion Icon.
	public void onShowDsPromo()
	{	// show cross promotion popup.
		_dsPromotion.showPromotionPopup( DsCrossPromotion.Popup.Webview, onPopupClosed );
		// hide promotion reward icon
		_btnPromo.SetActive (false);
	}

	// cross promotion popup closed.
	private void onPopupClosed( bool isGoing )
	{
		Debug.Log ("onPopupClosed isGoing : " + isGoing );
		_btnPromo.SetActive( !isGoing );
	}


	// set textUserCash
	private void setTextUserCash()
	{
		_textUserCash.text = "User Cash : " + _userInfoMgr.cash;
	}
}
