using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;
using System;

namespace Synorio
{
	// sample user 
	public class Daeripromotion
	{
		// exclude promotion key list
		public List<int> exList;
		public Daeripromotion()
		{
			exList = new List<int> ();
		}
	}

	public class SampleUserInfo
	{	// sample userId
		public string userId;
		// Sample 유저 캐시
		public int cash;
		// Daeripromotion 정보
		public Daeripromotion dsPromotion;
		public SampleUserInfo()
		{
			dsPromotion = new Daeripromotion();
		}
	}

	public class SampleUserInfoMgr
	{
		private static readonly string SAVE_USERID = "USERID";

		private SampleUserInfo _userInfo;

		public SampleUserInfoMgr()
		{
		}

		// SampleUserInfoMgr instance.
		public static SampleUserInfoMgr create()
		{
			SampleUserInfoMgr rtn = new SampleUserInfoMgr ();
			rtn.init();
			return rtn;
		}

		// init SampleUserInfoMgr
		private void init()
		{
		}


		// user login
		public void login()
		{
			string userId = PlayerPrefs.GetString (SAVE_USERID, "sampleUser" );		// 세이브된 유저정보가 있는지 불러오기
			loadUserInfo( userId );													// 로그인된 유저 정보
		}

		// save user info
		public void saveUserInfo()
		{
			string json = null;
			try 
			{
				// userInfo class -> json string
				json = JsonWriter.Serialize( _userInfo );
			}
			catch( Exception e )
			{
				Debug.Log("SampleUserInfoMgr.saveUserInfo Exception : " + e.Message );
				json = string.Empty;
			}
			PlayerPrefs.SetString(_userInfo.userId, json);
		}

		// load user info
		private void loadUserInfo( string userId )
		{
			string json = PlayerPrefs.GetString(userId, string.Empty);
			try
			{
				if (string.IsNullOrEmpty(json))
				{
					_userInfo = new SampleUserInfo ();
					_userInfo.userId = userId;
				}
				else
				{	// userInfo json string -> class
					_userInfo = JsonReader.Deserialize<SampleUserInfo>( json );
				}
			}
			catch( Exception e )
			{
				Debug.Log ("SampleUserInfoMgr.loadUserInfo Exception : " + e.Message );
				// unreadable save -> new user info
				_userInfo = new SampleUserInfo ();
				_userInfo.userId = userId;
			}
		}

		// user Info Property
		// get set Cash
		public int cash
		{
			get { return _userInfo.cash; }
			set 
			{ 
				_userInfo.cash = value;
				saveUserInfo(); 
			}
		}

		// add new DsPromtoionKey
		public void addDsPromotionKey( int promoKey )
		{
			_userInfo.dsPromotion.exList.Add( promoKey );
			saveUserInfo();
		}

		// get DsPromotionCompleteKey
		public List<int> getDsPromotionCompleteKey()
		{
			return _userInfo.dsPromotion.exList;
		}
	}
}
