/*
 * Wraps Unity IAP in a lazily created singleton that registers catalogue products, runs purchases
 * and reports results through delegates. A buy stores its product id in _processProductId and gets
 * a developer payload: Google asks a server through DsAPI, and the other store types use fixed
 * strings. It then starts the store purchase; ProcessPurchase hands the receipt to server
 * verification, and after that come ConfirmPendingPurchase and the result callback.
 * _processProductId blocks a second buy until a result path clears it, and _requestId drops server
 * responses that do not match the latest request. initProducts must run before buying, listing or
 * restoring.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using Mad;

	/// <summary>
	/// Receives the Unity IAP callbacks (OnInitialized, OnInitializeFailed, ProcessPurchase,
	/// OnPurchaseFailed) for the purchase flow driven by buyProduct, notYetConsumeProduct and
	/// RestorePurchases.
	/// </summary>
	public class MadIAP : IStoreListener
	{
		public delegate void InitDelegate( bool success );
		public delegate void DsRequestErrorDelegate( int id, int statusCode, string msg );
		public delegate void BuyDelegate( bool success );
		public delegate void RestoreDelegate( bool success );
		/// <summary>
		/// Receives the definition id of a purchase that reached ProcessPurchase while no buy was
		/// in progress and no restore was running.
		/// </summary>
		public delegate void NotiNotYetConsumeDelegate( string notYetConsumeId );
		/// <summary>
		/// Receives the outcome and product id once a purchase handed to notYetConsumeProduct has
		/// been verified or has failed.
		/// </summary>
		public delegate void NotYetConsumeDelegate( bool success, string completeId );

		public enum StoreType
		{
			NONE = 0,
			GOOGLE,
			IOS
		}


		/// <summary>
		/// Maps each game product id to a Unity IDs set of store-specific ids keyed by store name;
		/// initProducts expects one instance per ProductType.
		/// </summary>
		public class PurchaseProductInfo
		{
			private ProductType _productType;
			private IDictionary<string, IDs> _productInfo;

			public PurchaseProductInfo( ProductType productType )
			{
				_productType = productType;
				_productInfo = new Dictionary<string, IDs>();
			}

			public ProductType productType { get { return _productType; } }
			public IDictionary<string, IDs> productInfo { get { return _productInfo; } }


			/// <summary>
			/// Repeated calls with the same productId add further stores to the same IDs set, e.g.
			/// one call for GOOGLE and one for IOS give one entry with two store ids.
			/// </summary>
			public void addProductInfo( string productId, string storeProductId, StoreType storeType )
			{
				string storeName = getStoreName( storeType );

				IDs extra = null;
				if( _productInfo.ContainsKey( productId ) )
				{
					extra = _productInfo[productId];
					extra.Add( storeProductId, storeName );
					_productInfo[productId] = extra;
				}
				else
				{
					extra = new IDs();
					extra.Add( storeProductId, storeName );
					_productInfo.Add( productId, extra );
				}
			}
			/// <summary>
			/// NONE maps to "None", which no IDs set contains, so getIDList(NONE) returns an empty
			/// array and getStoreProductId(NONE) returns null.
			/// </summary>
			private string getStoreName( StoreType storeType )
			{
				string storeName = "None";
				switch( storeType )
				{
					case StoreType.GOOGLE:
						storeName = GooglePlay.Name;
						break;
					case StoreType.IOS:
						storeName = AppleAppStore.Name;
						break;
				}
				return storeName;
			}

			/// <summary>
			/// Reverse lookup across every product and every store; the first store id equal to
			/// storeProductId wins, and null comes back when nothing matches.
			/// </summary>
			public string getProductId( string storeProductId )
			{
				foreach( KeyValuePair<string, IDs> pair in _productInfo )
				{
					foreach( KeyValuePair<string, string> storeInfo in pair.Value )
					{
						if( storeInfo.Value == storeProductId )
						{
							return pair.Key;
						}
					}
				}
				return null;

			}
			/// <summary>
			/// Goes through getStoreIDs, so an unknown productId throws KeyNotFoundException from
			/// the dictionary indexer instead of returning null.
			/// </summary>
			public string getStoreProductId( string productId, StoreType storeType )
			{
				string storeName = getStoreName( storeType );
				IDs ids = getStoreIDs( productId );
				foreach( KeyValuePair<string, string> storeInfo in ids )
				{
					if( storeInfo.Key == storeName )
					{
						return storeInfo.Value;
					}
				}
				return null;
			}

			public string[] getIDList()
			{
				List<string> list = new List<string>();
				ICollection<string> keys = _productInfo.Keys;
				foreach( string id in keys )
				{
					list.Add( id );
				}
				return list.ToArray();
			}
			
			public string[] getIDList( StoreType storeType )
			{
				string storeName = getStoreName( storeType );
				return getIDList( storeName );
			}

			/// <summary>
			/// Keeps only products that have an entry for storeName, e.g. a product registered only
			/// for GOOGLE appears for GooglePlay.Name but not for AppleAppStore.Name.
			/// </summary>
			public string[] getIDList( string storeName )
			{
				List<string> list = new List<string>();
				ICollection<string> keys = _productInfo.Keys;
				foreach( string id in keys )
				{
					if( isStoreProduct( _productInfo[id], storeName ) == true )
					{
						list.Add( id );
					}
				}
				return list.ToArray();
			}

			private bool isStoreProduct( IDs productIDs, string storeName )
			{
				foreach( KeyValuePair<string, string> pair in productIDs )
				{
					if( pair.Key == storeName )
					{
						return true;
					}
				}
				return false;
			}

			public IDs getStoreIDs( string productId )
			{
				return _productInfo[productId];
			}
		}

		/// <summary>
		/// When true, payloads are fixed strings, server verification is skipped and buyProduct
		/// accepts a new request while one is in progress.
		/// </summary>
		private bool ONLY_CLIENT_TEST = false;

		private static MadIAP _instance = null;



		/// <summary>
		/// Id returned by the latest DsAPI request; -1 means none outstanding, and responsePayLoad
		/// and responseVerify ignore callbacks with any other id.
		/// </summary>
		private int _requestId = -1;

		/// <summary>
		/// Definition ids added by ProcessPurchase while _reStore is true; this class only adds to
		/// the list.
		/// </summary>
		public List<string> _restoreProductList = new List<string>();


		#region # PRIVATE

		// Unity IAP objects 
		private IStoreController _storeController;
		private IExtensionProvider _extensionProvider;
		private bool _available = false;


		private InitDelegate _initDelegatte = null;
		/// <summary>
		/// Purchases that arrived without an active buy, keyed by definition id and created in
		/// init; notYetConsumeProduct takes products from here.
		/// </summary>
		private Dictionary<string, Product> _notYetConsumeProductList = null;
		private NotiNotYetConsumeDelegate _notiNotYetDelegate = null;
		private NotYetConsumeDelegate _notYetConsumeDelegate = null;
		private BuyDelegate _buyDelegate = null;
		private RestoreDelegate _reStoreDelegate = null;
		private DsRequestErrorDelegate _errorDelegate = null;

		/// <summary>
		/// Game product id of the purchase in progress; null means idle, and the failure and
		/// completion paths in this class reset it to null.
		/// </summary>
		private string _processProductId = null;

		private StoreType _store;
		private string _userId;


		private IDictionary<ProductType,PurchaseProductInfo> _productsInfo = null;

		/// <summary>
		/// Set true by RestorePurchases and false by buyProduct; it decides how ProcessPurchase
		/// routes incoming purchases.
		/// </summary>
		private bool _reStore = false;

		#endregion
		#region # public void setErrorDelegate 

		public void setErrorDelegate( DsRequestErrorDelegate callback )
		{
			_errorDelegate = callback;
		}

		#endregion

		#region IStoreListener

		/// <summary>
		/// Keeps the controller and extensions for later lookups, marks the store available, logs
		/// each product's metadata and reports success to the init callback.
		/// </summary>
		public void OnInitialized( IStoreController controller, IExtensionProvider extensions )
		{
			Debug.Log( "initProduct OnInitialized start" );

			_storeController = controller;
			_extensionProvider = extensions;

			_available = true;

			foreach( var item in controller.products.all )
			{
				Debug.Log( item.metadata.localizedTitle );
				Debug.Log( item.metadata.localizedDescription );
				Debug.Log( item.metadata.localizedPriceString );
				Debug.Log( "hasReceipt : " + item.hasReceipt );
			}
			onInitProductsResult( true );
		}
		#region # public void InitRestore( RestoreDelegate del )

		public void InitRestore( RestoreDelegate del )
		{
			_reStoreDelegate = del;
		}

		#endregion
		/// <summary>
		/// Marks the store unavailable, so the public query and buy methods refuse work, and
		/// reports failure to the init callback.
		/// </summary>
		public void OnInitializeFailed( InitializationFailureReason error )
		{
			Debug.Log( "initProduct OnInitializeFailed start" );

			_available = false;
			
			Debug.Log( "OnInitializeFailed : " + error );

			onInitProductsResult( false );
		}

		/// <summary>
		/// Ignores the failed product argument; responsePurchase with false only uses
		/// _processProductId to report the failure and free the buy slot.
		/// </summary>
		public void OnPurchaseFailed( Product i, PurchaseFailureReason p )
		{
			Debug.Log( "OnPurchaseFailed : " + p );

			responsePurchase( false, _storeController.products.WithID( _processProductId ) );
		}


		/// <summary>
		/// Returns Pending on every path, so each transaction stays open until requestConsume calls
		/// ConfirmPendingPurchase.
		/// </summary>
		public PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs e )
		{
			Debug.Log( "ProcessPurchase - transactionID : " + e.purchasedProduct.transactionID );

			// Only the most recent transaction id is remembered, so a repeat right after itself is
			// skipped, but a sequence A, B, A processes A twice.
			if( string.IsNullOrEmpty( before_transaction_id ) == false ) {
				Debug.Log( "ProcessPurchase 1 - before_transaction_id : " + before_transaction_id );
				if( before_transaction_id.Equals( e.purchasedProduct.transactionID ) == true ) {
					Debug.Log( "ProcessPurchase - same transactionID" );
					return PurchaseProcessingResult.Pending;
				}
			}



			before_transaction_id = e.purchasedProduct.transactionID;

			Debug.Log( "ProcessPurchase 2 - before_transaction_id : " + e.purchasedProduct.transactionID );



			Debug.Log( "test!!!! ProcessPurchase - _reStore : " + _reStore );

			// Restored purchases are recorded here and then, because _reStore is true, go through
			// responsePurchase like a normal buy instead of the not-yet-consumed list.
			if( _reStore == true )
			{
				var restoreId = e.purchasedProduct.definition.id;

				Debug.Log( "test!!!! ProcessPurchase - restoreId : " + restoreId );


				_restoreProductList.Add( restoreId );

				Debug.Log( "test!!!! ProcessPurchase - _restoreProductList : " + _restoreProductList );

			}
			

			// No buy in progress and no restore: the purchase is stored for a later
			// notYetConsumeProduct call and the game is told its id.
			if( _processProductId == null && _reStore == false)
			{
				var singleKey = e.purchasedProduct.definition.id;
				Debug.Log( "not yet consume product id : " + singleKey );

				_notYetConsumeProductList.Add( singleKey, e.purchasedProduct );

				string keyList = string.Empty;
				foreach(KeyValuePair<string,Product> pair in _notYetConsumeProductList)
				{
					keyList += pair;
					keyList += ", ";
				}
				Debug.Log( "ProcessPurchase() not yet key list : " + keyList );

				if( _notiNotYetDelegate != null )
				{
					_notiNotYetDelegate( singleKey );
				}
			}
			else
			{
				responsePurchase( true, e.purchasedProduct );
			}

			return PurchaseProcessingResult.Pending;
		}


		/// <summary>
		/// Forwards DsAPI request errors to the delegate from setErrorDelegate; they are dropped
		/// when none is set.
		/// </summary>
		private void requestError( int reqId, int resStatusCode, string msg )
		{
			if( _errorDelegate != null )
			{
				_errorDelegate( reqId, resStatusCode, msg );
			}
		}

		/// <summary>
		/// Obtains the developer payload for productId and then starts the store purchase, either
		/// directly or after a server response.
		/// </summary>
		private void requestPayLoad( string productId )
		{
			Debug.Log( "requestPayLoad() id : " + productId );


			if( ONLY_CLIENT_TEST == true )
			{
				Product inappProduct = null;
				if( _storeController != null )
					_storeController.products.WithID( productId );
				requestPurchase( inappProduct, "onlyClientTestPayLoad" );
				return;
			}


			// NONE and IOS start the purchase at once with a fixed payload; GOOGLE waits for the
			// server and continues in responsePayLoad.
			switch( _store )
			{
				case StoreType.NONE:
					requestPayLoadForEditor( productId );
					break;
				case StoreType.GOOGLE:
					requestPayLoadForGoogle( productId );
					break;
				case StoreType.IOS:
					requestPayLoadForIOS( productId );
					break;
			}
			Debug.Log( "requestPayLoad() ee" );
		}


		// request DeveloperPayload
		private void requestPayLoadForEditor( string productId )
		{
			Product inappProduct = _storeController.products.WithID( productId );
			if( inappProduct == null )
			{
				Debug.Log( "not exist proudctId" );
				return;
			}

			// testPayLoad : 결과 보상 처리를 위한 값
			requestPurchase( inappProduct, "testPayLoad" );
		}

		/// <summary>
		/// Hashes the store-specific id, picks a price for the game id and keeps the request id so
		/// responsePayLoad can match the reply.
		/// </summary>
		private void requestPayLoadForGoogle( string productId )
		{
			Product inappProduct = _storeController.products.WithID( productId );
			Debug.Log( "requestPayLoadForGoogle not exist proudctId : " + productId );
			if( inappProduct == null )
			{
				Debug.Log( "not exist proudctId" );
				return;
			}

			int hashId = MadUtil.instance.getHash( inappProduct.definition.storeSpecificId );

			double purchasePrice = 0f;

			// Ids not listed keep price 0; requestVerify holds the same table, and the two must be
			// changed together.
			switch( productId )
			{
				case "jewel1" : purchasePrice = 1000;  break;
				case "jewel2" : purchasePrice = 5000; break;
				case "jewel3" : purchasePrice = 10000; break;
				case "jewel4" : purchasePrice = 30000; break;
				case "jewel5" : purchasePrice = 50000; break;
				case "jewel6" : purchasePrice = 100000; break;
				case "skin2" : purchasePrice = 30000; break;					
				case "superset1" : purchasePrice = 10000; break;
				case "superset2" : purchasePrice = 30000; break;
				
	
			}

			_requestId = DsAPI.instance.requestGooglePayLoad( _userId, hashId, purchasePrice, responsePayLoad );
		}

		private void requestPayLoadForIOS( string productId )
		{
			Product inappProduct = _storeController.products.WithID( productId );
			if( inappProduct == null )
			{
				Debug.Log( "not exist proudctId" );
				return;
			}


			requestPurchase( inappProduct, "iosPayLoad" );
		}


		// response DeveloperPayload
		private void responsePayLoad( int id, string resData )
		{
			// A reply to an older or foreign request returns here and leaves _requestId untouched,
			// so the current request can still be answered.
			if( id != _requestId )
			{
				return;
			}


			Debug.Log( "responsePayLoad() ss : " + resData );
			// Cleared before parsing so that a repeated delivery of this reply is ignored.
			_requestId = -1;
			string developerPayLoad = getDeveloperPayLoad( resData );
			if( developerPayLoad == null )
			{
				Debug.Log( "request payload fail : " + resData );
				// A missing payload ends the buy as failed: the buy callback gets false and the
				// slot is freed for the next purchase.
				onConsumeResult( false, _processProductId );
				_processProductId = null;
				return;
			}
			Debug.Log( "responsePayLoad() _processProductId" + _processProductId );

			Product product = null;
			switch( _store )
			{
				case StoreType.NONE:
				case StoreType.GOOGLE:
				case StoreType.IOS:
					product = _storeController.products.WithID( _processProductId );
					break;
			}
			Debug.Log( "responsePayLoad() product" + product );
			requestPurchase( product, developerPayLoad );
			Debug.Log( "responsePayLoad() ee" );
		}

		/// <summary>
		/// Accepts the payload either nested or flat, e.g. {"payLoadData":{"developerPayLoad":"x"}}
		/// and {"developerPayLoad":"x"} both give "x"; a value that is not a string gives null
		/// through the as cast.
		/// </summary>
		private string getDeveloperPayLoad( string response )
		{
			//Response
			//	String DeveloperPayload Json type {
			//		String PayLoadData Json Type {
			//			String DevloperPayload;
			//		}
			//	}


			var json = MadUtil.instance.jsonObjToJsonStr<Dictionary<string,object>>( response );
			if( json == null )
			{
				return null; // server - Json type mismatch
			}


			Dictionary<string, object> data = null;
			if( json.ContainsKey( "payLoadData" ) == true )
			{
				data = json["payLoadData"] as Dictionary<string, object>;
			}
			else
			{
				data = json;
			}

			if( data.ContainsKey( "developerPayLoad" ) == false )
			{
				// Server - Data is not include DevloperPayload Parameter
				Debug.Log( "request payload fail : not exist [\"developerPayLoad\"] in response data" );
				return null;
			}

			string developerPayload = data["developerPayLoad"] as string;
			return developerPayload;
		}

		/// <summary>
		/// Passes the payload to InitiatePurchase for each of the three store types; the outcome
		/// arrives later in ProcessPurchase or OnPurchaseFailed.
		/// </summary>
		private void requestPurchase( Product product, string payLoad )
		{
			Debug.Log( "test!! requestPurchase() payLoad : " + payLoad );
			
			switch( _store )
			{
				case StoreType.NONE:
				case StoreType.GOOGLE:
				case StoreType.IOS:
					_storeController.InitiatePurchase( product, payLoad );
					break;
			}
			
			Debug.Log( "requestPurchase() ee" );			
		}


		// bool 처리 실패 시
		private void responsePurchase( bool success, Product product )
		{
			// A successful purchase with a receipt moves on to receipt verification; any other
			// case ends the buy as failed and frees _processProductId.
			Debug.Log( "responsePurchase() success : " + success );

			if( success == false )
			{
				// Purchase process fail
				onConsumeResult( false, _processProductId );
				_processProductId = null;
				return;
			}

			if( product.hasReceipt == false )
			{
				Debug.Log( "responsePurchase() success : " + success );
				// Purchase process fail - hasReceipt fail or Unknown
				onConsumeResult( false, _processProductId );
				_processProductId = null;
				return;

			}

			requestVerify( product );
			Debug.Log( "responsePurchase() ee" );
		}


		private void responsePurchase( bool success, string result )
		{
			Debug.Log( "responsePurchase() success : " + success );			

			Debug.Log( "onestore purchase : " + result );

			if( success == false )
			{
				// Purchase process fail
				onConsumeResult( false, _processProductId );
				_processProductId = null;
				return;
			}



			if(result == null)
			{
				// Purchase process fail - hasReceipt fail or Unknown
				onConsumeResult( false, _processProductId );
				_processProductId = null;
				return;

			}



			requestVerify( result );
			Debug.Log( "responsePurchase() ee" );
		}








		// request ReceiptVerify
		private void requestVerify( Product product )
		{
			// Sends the receipt for verification according to _store; it is used both for fresh
			// purchases and for products passed to notYetConsumeProduct.
			Debug.Log( "requestVerify() ss" );
			// 구매 과정에서 획득된 구매 토큰(Receipt Data)을 검증을 위해서 서버로 보낸다 (게임 서버 to DS)
			//token
			string receipt = product.receipt;
			string packageName = product.definition.storeSpecificId;
			double purchasePrice = 0;

			// Price looked up from the game id; only the iOS request sends it.
			switch( _processProductId )
			{
				case "jewel1" : purchasePrice = 1000; break;
				case "jewel2" : purchasePrice = 5000; break;
				case "jewel3" : purchasePrice = 10000; break;
				case "jewel4" : purchasePrice = 30000; break;
				case "jewel5" : purchasePrice = 50000; break;
				case "jewel6" : purchasePrice = 100000; break;
				case "skin2" : purchasePrice = 30000; break;					
				case "superset1" : purchasePrice = 10000; break;
				case "superset2" : purchasePrice = 30000; break;			
			}

			Debug.Log( "requestVerify() receipt : " + receipt );

			if( ONLY_CLIENT_TEST == true )
			{
				requestConsume( product );
				return;
			}




			// NONE skips the server and confirms at once; GOOGLE sends the store-specific id and
			// receipt, and IOS also sends the user id and price; both server paths continue in
			// responseVerify.
			switch( _store )
			{
				case StoreType.NONE:
					requestConsume( product );
					break;
				#region # StoreType.GOOGLE

				case StoreType.GOOGLE:

					_requestId = DsAPI.instance.requestGoogleVerifyReceipt( packageName, receipt, responseVerify );
					break;
				#endregion
				#region # StoreType.IOS

				case StoreType.IOS:

					_requestId = DsAPI.instance.requestiOSVerifyReceipt( _userId, purchasePrice, packageName, receipt, responseVerify );
					break;
				#endregion
			}
			Debug.Log( "requestVerify() ee" );


		}


		// request ReceiptVerify
		private void requestVerify( string result )
		{
			Debug.Log( "requestVerify() ss result : " + result );

			Debug.Log( "requestVerify() ee" );
		}

		private void responseVerify( int id, string resData )
		{
			// Checks the reply against _requestId, reads the "success" flag and then confirms the
			// purchase or reports a failure.
			Debug.Log( "responseVerify() ss   id : " + id + " _requestId : " + _requestId );

			if( id != _requestId )
			{
				return;
			}

			_requestId = -1;

			var json = MadUtil.instance.jsonObjToJsonStr<Dictionary<string,object>>( resData );
			if( json == null )
			{				
				Debug.Log( "request verify fail1 : " + resData );
				onConsumeResult( false, _processProductId );
				_processProductId = null;
				return;
			}
			Debug.Log( "resJson" + json );


			bool verifySuccess = false;
			// A missing or non-boolean "success" counts as failed verification.
			if( json.ContainsKey( "success" ) == true && json["success"] is bool )
			{
				verifySuccess = (bool)json["success"];
			}

			Product product = null;
			if( verifySuccess == false )
			{
				Debug.Log( "request verify fail2 : " + resData );

				// For Google, a "detail" value of 3 still leads to requestConsume, which confirms
				// the purchase and reports success.
				if( _store == StoreType.GOOGLE && (int)json["detail"] == 3 )
				{
					if( _storeController != null )
					{
						product = _storeController.products.WithID( _processProductId );
					}
					requestConsume( product );
				}
				else
				{
					onConsumeResult( false, _processProductId );
					_processProductId = null;
				}

				return;
			}



			Debug.Log( "responseVerify() verify complete id : " + _processProductId );

			// If the catalogue product for _processProductId carries a different definition id,
			// that id replaces _processProductId, so the result is reported under the definition
			// id.
			if( _storeController != null )
			{
				Product processProduct = _storeController.products.WithID( _processProductId );
				string verifyCompleteId = processProduct.definition.id;
				if( _processProductId.CompareTo( verifyCompleteId ) != 0 )
				{
					Debug.Log( "responseVerify() verify complete id is not request id" );
					Debug.Log( "verifyCompleteId : " + verifyCompleteId );
					Debug.Log( "request id : " + _processProductId );

					_processProductId = verifyCompleteId;
				}

				product = _storeController.products.WithID( _processProductId );
			}

			// With no controller the product stays null; requestConsume then confirms nothing but
			// still reports success.
			requestConsume( product );
			Debug.Log( "responseVerify() ee" );
		}



		// confirm Consume
		private void requestConsume( Product product )
		{
			// Confirms the pending purchase when a product is given, then reports success and
			// clears the slot whether or not anything was confirmed.
			Debug.Log( "requestConsume() ss  _processProductId : " + _processProductId );

			if( ONLY_CLIENT_TEST == true )
			{
				if( product != null )
				{
					Debug.Log( "requestConsume() product transactionID : " + product.transactionID );
					_storeController.ConfirmPendingPurchase( product );
				}
			}
			else
			{
				switch( _store )
				{
					case StoreType.NONE:
					case StoreType.GOOGLE:
					case StoreType.IOS:
						if( product != null )
						{
							_storeController.ConfirmPendingPurchase( product );
						}
						break;			
				}
			}


			// OnPurchaseConsume
			onConsumeResult( true, _processProductId );
			_processProductId = null;
			Debug.Log( "requestConsume() ee" );
		}

		#endregion
		/// <summary>
		/// Transaction id of the previous ProcessPurchase call, used to skip an immediate repeat of
		/// the same transaction.
		/// </summary>
		private string before_transaction_id = null;

		/// <summary>
		/// Passes the service settings through to DsAPI, which carries out the payload and verify
		/// requests.
		/// </summary>
		public void setRalvarenService( string dsReqUrl, string serviceName, string ralvarenKey )
		{
			DsAPI.instance.setRalvarenService( dsReqUrl, serviceName, ralvarenKey );
		}

		public void setCheckApply( bool apply, string testKey )
		{
			DsAPI.instance.setCheckApply( apply, testKey );
		}


		#region # public static MadIAP instance

		/// <summary>
		/// The first access creates the instance and runs init, so the error forwarding and the
		/// not-yet-consumed list exist before any other call.
		/// </summary>
		public static MadIAP instance
		{
			get {
				if( _instance == null )
				{
					_instance = new MadIAP();
					_instance.init();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Defaults the store to GOOGLE until initProducts overrides it, and the user id to the
		/// device id until the userId setter replaces it.
		/// </summary>
		private void init()
		{
			DsAPI.instance.setErrorDelegate( requestError );

			_notYetConsumeProductList = new Dictionary<string, Product>();

			_store = StoreType.GOOGLE;
			_userId = MadUtil.instance.getDeviceUniqueId();
		}

		#endregion

		#region # public void initProducts( StoreType storeType, IDictionary<ProductType, PurchaseProductInfo> productsInfo, InitDelegate initDelegate, NotiNotYetConsumeDelegate notiNotYetDelegate )

		/// <summary>
		/// Records the store and callbacks and registers the products of each present ProductType;
		/// when none of the three types is present it returns without initializing, and the init
		/// callback is never called.
		/// </summary>
		public void initProducts( StoreType storeType, IDictionary<ProductType, PurchaseProductInfo> productsInfo, InitDelegate initDelegate, NotiNotYetConsumeDelegate notiNotYetDelegate )
		{

			_store = storeType;
			_initDelegatte = initDelegate;
			_notiNotYetDelegate = notiNotYetDelegate;


            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

			bool initUnityIAP = addConsumeProductsToConfigurationBuilder( builder, productsInfo );
			// The add call stays to the left of || so each add method runs; with the operands
			// swapped, a true result would skip registering the remaining types.
			initUnityIAP = addNonConsumeProductsToConfigurationBuilder( builder, productsInfo ) || initUnityIAP;
			initUnityIAP = addSubscriptionProductsToConfigurationBuilder( builder, productsInfo ) || initUnityIAP;

			if( initUnityIAP == false )
			{
				return;
			}

			_productsInfo = productsInfo;


			switch( _store )
			{
				case StoreType.NONE:
				case StoreType.GOOGLE:
				case StoreType.IOS:
					UnityPurchasing.Initialize(this, builder);
					break;				
			}
		}




		/// <summary>
		/// Registers every consumable id with all of its store ids; returns false only when the map
		/// holds no consumable entry.
		/// </summary>
		private bool addConsumeProductsToConfigurationBuilder( ConfigurationBuilder builder, IDictionary<ProductType, PurchaseProductInfo> productsInfo )
		{
			if( productsInfo.ContainsKey( ProductType.Consumable ) == false )
			{
				return false;
			}

			PurchaseProductInfo purchaseProductInfo = productsInfo[ProductType.Consumable];
			string[] consumableIdList = purchaseProductInfo.getIDList();
			foreach( string id in consumableIdList )
			{
				builder.AddProduct( id, ProductType.Consumable, purchaseProductInfo.getStoreIDs( id ) );
			}
			return true;
		}
		
		/// <summary>
		/// Same pattern as the consumable method, for ProductType.NonConsumable.
		/// </summary>
		private bool addNonConsumeProductsToConfigurationBuilder( ConfigurationBuilder builder, IDictionary<ProductType, PurchaseProductInfo> productsInfo )
		{
			if( productsInfo.ContainsKey( ProductType.NonConsumable ) == false )
			{
				return false;
			}

			PurchaseProductInfo purchaseProductInfo = productsInfo[ProductType.NonConsumable];
			string[] nonConsumeIdList = purchaseProductInfo.getIDList();
			foreach( string id in nonConsumeIdList )
			{
				builder.AddProduct( id, ProductType.NonConsumable, purchaseProductInfo.getStoreIDs( id ) );
			}
			return true;
		}

		/// <summary>
		/// Same pattern as the consumable method, for ProductType.Subscription.
		/// </summary>
		private bool addSubscriptionProductsToConfigurationBuilder( ConfigurationBuilder builder, IDictionary<ProductType, PurchaseProductInfo> productsInfo )
		{
			if( productsInfo.ContainsKey( ProductType.Subscription ) == false )
			{
				return false;
			}

			PurchaseProductInfo purchaseProductInfo = productsInfo[ProductType.Subscription];
			string[] subscriptionIdList = purchaseProductInfo.getIDList();
			foreach( string id in subscriptionIdList )
			{
				builder.AddProduct( id, ProductType.Subscription, purchaseProductInfo.getStoreIDs( id ) );
			}
			return true;
		}
	


		/// <summary>
		/// The init callback fires once and is then cleared, so a later init result does not reach
		/// an earlier caller.
		/// </summary>
		private void onInitProductsResult( bool success )
		{
			Debug.Log( "onInitProductsResult : " + success );
			if( _initDelegatte != null )
			{
				_initDelegatte( success );
				_initDelegatte = null;
			}
		}
		#endregion


		#region # public void setUserId( string userId )

		/// <summary>
		/// Sent with the Google payload request and the iOS verify request.
		/// </summary>
		public string userId
		{
			set{ _userId = value; }
			get{ return _userId; }
		}

		#endregion
		public bool available { get { return _available; } }



		#region # public string[] getProductIdList()

		/// <summary>
		/// Collects the ids registered for the current store across all product types, returning
		/// null rather than an empty array when the store is unavailable or nothing matches.
		/// </summary>
		public string[] getProductIdList()
		{
			if( available == false )
			{
				return null;
			}
			List<string> list = new List<string>();
			foreach( KeyValuePair<ProductType, PurchaseProductInfo> pair in _productsInfo )
			{
				string[] ids = pair.Value.getIDList( _store );
				if( ids == null )
				{
					continue;
				}
				list.AddRange( ids );
			}
			if( list.Count <= 0 )
			{
				return null;
			}
			return list.ToArray();
		}


		/// <summary>
		/// Returns null when the store is unavailable or the type was not registered; otherwise
		/// returns the ids of that type registered for the current store.
		/// </summary>
		public string[] getProductIdList( ProductType productType )
		{
			if( available == false )
			{
				return null;
			}
			if( _productsInfo.ContainsKey( productType ) == false )
			{
				return null;
			}
			PurchaseProductInfo productInfo = _productsInfo[productType];
			return productInfo.getIDList( _store );
		}

		#endregion
		#region # public ProductMetadata getProductInfo( string productId )

		/// <summary>
		/// Returns placeholder metadata instead of null when the store is not ready or the id is
		/// unknown, so callers can read fields without a null check.
		/// </summary>
		public ProductMetadata getProductInfo( string productId )
		{
			if( available == false )
			{
				// store is not initialized
				Debug.Log( "스토어 초기화가 되지 않았습니다." );
				return new ProductMetadata( "0", productId, "unavailable", "0000", 0 );
			}
			Product product = _storeController.products.WithID( productId );
			if( product == null )
			{
				return new ProductMetadata( "0", productId, "unavailable", "0000", 0 );
			}
			return product.metadata;
		}
		#endregion

		#region # public bool buyProduct( string productId, BuyDelegate buyDelegate )

		/// <summary>
		/// Returns true as soon as the request starts; the actual outcome arrives later through
		/// buyDelegate.
		/// </summary>
		public bool buyProduct( string productId, BuyDelegate buyDelegate )
		{
			_reStore = false;

			// The busy check comes before the availability check; ONLY_CLIENT_TEST bypasses it.
			if( ONLY_CLIENT_TEST == false && _processProductId != null )
			{
				Debug.Log( "buyProduct 구매 처리 중입니다.(" + _processProductId + ")" );
				// duplicate buy request
				return false;
			}

			if( available == false )
			{
				// product init fail
				Debug.Log( "스토어 초기화가 되지 않았습니다." );
				return false;
			}



			_processProductId = productId;
			_buyDelegate = buyDelegate;

			// Request DeveloperPayload for ReceiptVerify 
			// And after recivedPayload, BuyProductId
			requestPayLoad( productId );

			return true;
		}
		#endregion

		#region # public bool notYetConsumeProduct( string notYetProductId, NotYetConsumeDelegate notYetConsumeDelegate )

		/// <summary>
		/// Verifies a stored purchase without a new store purchase; the result reaches
		/// notYetConsumeDelegate through onConsumeResult.
		/// </summary>
		public bool notYetConsumeProduct( string notYetProductId, NotYetConsumeDelegate notYetConsumeDelegate )
		{
			Debug.Log( "notYetConsumeProduct() request id : " + notYetProductId );
			if( _processProductId != null )
			{
				Debug.Log( "notYetConsumeProduct 구매 처리 중입니다.(" + _processProductId + ")" );
				// duplicate buy request
				return false;
			}

			if( available == false )
			{
				// product init fail
				Debug.Log( "스토어 초기화가 되지 않았습니다." );
				return false;
			}

			string keyList = string.Empty;
			foreach(KeyValuePair<string,Product> pair in _notYetConsumeProductList)
			{
				keyList += pair;
				keyList += ", ";
			}
			Debug.Log( "notYetConsumeProduct() not yet key list : " + keyList );

			if( _notYetConsumeProductList.ContainsKey( notYetProductId ) == false )
			{
				Debug.Log( "완료되지 않은 구매정보에서 찾을수없습니다." );
				return false;
			}

			_processProductId = notYetProductId;
			_notYetConsumeDelegate = notYetConsumeDelegate;
			Product product = _notYetConsumeProductList[_processProductId];
			requestVerify( product );


			return true;
		}
		#endregion


		/// <summary>
		/// A null id sends false to the buy callback, if set, and stops there. A stored
		/// not-yet-consumed entry is removed only on success, so a failed one can be retried. Each
		/// callback fires once and is then cleared.
		/// </summary>
		private void onConsumeResult( bool success, string processProductId )
		{

			Debug.Log( "onConsumeResult processProductId : " + processProductId + "   success : " + success );

			if( processProductId == null ) // buy
			{
				if( _buyDelegate != null )
				{
					Debug.Log( "onConsumeResult _buyDelegate : " + _buyDelegate );
					_buyDelegate( false );
					_buyDelegate = null;
				}
				return;
			}


			if( _notYetConsumeProductList.ContainsKey( processProductId ) == true )
			{
				if( success == true )
				{
					Debug.Log( "onConsumeResult Remove  processProductId : " + processProductId );

					_notYetConsumeProductList.Remove( processProductId );
				}

				if( _notYetConsumeDelegate != null )
				{
					Debug.Log( "onConsumeResult success  processProductId : " + processProductId );
					_notYetConsumeDelegate( success, processProductId );
					_notYetConsumeDelegate = null;
				}
			}

			if( _buyDelegate != null )
			{
				_buyDelegate( success );
				_buyDelegate = null;
			}
		}


		/// <summary>
		/// Checks only the objects stored by OnInitialized, not the available flag.
		/// </summary>
		private bool IsInitialized()
		{
			return (_storeController != null && _extensionProvider != null);
		}

		/// <summary>
		/// Restore works only on iPhone and OSX players; restored items arrive through
		/// ProcessPurchase, and the completion result goes to the delegate from InitRestore.
		/// </summary>
		public void RestorePurchases()
		{            
			
			if (!IsInitialized())
			{
				Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
			}

			// Set before the platform check, so on other platforms the flag stays true until the
			// next buyProduct call.
			_reStore = true;



			if (Application.platform == RuntimePlatform.IPhonePlayer || 
				Application.platform == RuntimePlatform.OSXPlayer)
			{
				Debug.Log("RestorePurchases started ...");

				// Fetch the Apple store-specific subsystem.
				var apple = _extensionProvider.GetExtension<IAppleExtensions>();
				// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
				// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {

					Debug.Log( "test!!!!  RestorePurchases _reStoreDelegate : " + _reStoreDelegate );
					// Called without a null check, so InitRestore must run before RestorePurchases
					// on these platforms.
					_reStoreDelegate( result );

						Debug.Log("test!!!!!  RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

                });
			} else {
				Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			}
		}
	}
