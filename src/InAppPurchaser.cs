/*
 * Sells ten consumable products through Unity IAP and turns a verified purchase into in-game
 * rewards. Awake registers the static instance and asks the store to initialize, and the store
 * later calls OnInitialized, which fills the two static references that buying and restoring check
 * first. BuyProductID starts a purchase, and the store answers through ProcessPurchase, which only
 * records a numeric reward id in nPerChaseId, or through OnPurchaseFailed. GetPayLoad sends a
 * payload to a server call named verifyGooglePayLoad. On a successful reply, GetPayLoadResponse
 * passes the recorded id to UserItemPayments, which grants the items and saves, so ProcessPurchase
 * must run before the reply is handled.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine.UI;

public class InAppPurchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// BuyProductID writes its status messages here, so this label must be assigned. If it is null,
    /// the purchase path throws before InitiatePurchase is reached, and the catch only logs the
    /// exception.
    /// </summary>
    public UILabel texttestLabel;

    /// <summary>
    /// Static, so OnInitialized sets it once and every instance shares it; IsInitialized checks
    /// this field together with extensionProvider.
    /// </summary>
    private static IStoreController storeController; // The Unity Purchasing system.
    private static IExtensionProvider extensionProvider; // The store-specific Purchasing subsystems.

    public static InAppPurchaser instance;

    /// <summary>
    /// Each id is registered under the same string for both the App Store and Google Play, so the
    /// store product ids must match these strings exactly.
    /// </summary>
    public const string productId1 = "jewel1";
    public const string productId2 = "jewel2";
    public const string productId3 = "jewel3";
    public const string productId4 = "jewel4";
    public const string productId5 = "jewel5";
    public const string productId6 = "jewel6";
    public const string productId7 = "superset1";
    public const string productId8 = "superset2";
    public const string productId9 = "autotouch";
    public const string productId10 = "skin2";

    /// <summary>
    /// Set in the inspector and passed as the request id of the server post in GetPayLoad; nothing
    /// in this class changes it.
    /// </summary>
    [SerializeField]
    int _cur_post_id;

    /// <summary>
    /// The field names match the JSON of a Google Play purchase record, so a JSON parser can fill
    /// this class directly from that record.
    /// </summary>
    [SerializeField]
    public class PayLoad
    {
        public bool autoRenewing;
        public string orderId;
        public string packageName;
        public string productId;
        public string purchaseTime;
        public GooglePurchaseState purchaseState;
        public string developerPayload;
        public string purchaseToken;
    }

    /// <summary>
    /// Wraps a single purchase-data string in a one-field object.
    /// </summary>
    [SerializeField]
    public class RequsetData
    {
        public string purchaseData;
    }

    /// <summary>
    /// Shape of the verification reply that GetPayLoadResponse reads: success chooses the grant
    /// path, and on failure detail is shown as text.
    /// </summary>
    [SerializeField]
    public class PayLoadResponse
    {
        public bool success;
        public int detail;
    }

    /// <summary>
    /// The singleton is registered in Awake, so other scripts can already reach instance from their
    /// Start; a later InAppPurchaser overwrites it.
    /// </summary>
    void Awake()
    {
        instance = this;

        StartCoroutine(Init());
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// InitializePurchasing only starts the asynchronous store setup, and GameManager.Instance.Init
    /// runs right after it without waiting for OnInitialized. Game setup therefore cannot assume
    /// the store is ready. The final yield is there only because this method is a coroutine.
    /// </summary>
    IEnumerator Init()
    {
        InitializePurchasing();

        GameManager.Instance.Init();

        yield return null;
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return storeController != null && extensionProvider != null;
    }

    public void InitializePurchasing()
    {
        // The store references are static and outlive this component, so a repeat call or a second
        // instance does not register the catalog again.
        if (IsInitialized())
        {
            return;
        }

        // Builds the catalog, with every product consumable. Adding a product takes an AddProduct
        // entry here, a case in ProcessPurchase and a matching branch in UserItemPayments.
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);

        builder.AddProduct(productId1, ProductType.Consumable, new IDs
            {
                { productId1, AppleAppStore.Name },
                { productId1, GooglePlay.Name },
             });

        builder.AddProduct(productId2, ProductType.Consumable, new IDs
            {
                { productId2, AppleAppStore.Name },
                { productId2, GooglePlay.Name },
             });

        builder.AddProduct(productId3, ProductType.Consumable, new IDs
            {
                { productId3, AppleAppStore.Name },
                { productId3, GooglePlay.Name },
             });

        builder.AddProduct(productId4, ProductType.Consumable, new IDs
            {
                { productId4, AppleAppStore.Name },
                { productId4, GooglePlay.Name },
             });

        builder.AddProduct(productId5, ProductType.Consumable, new IDs
            {
                { productId5, AppleAppStore.Name },
                { productId5, GooglePlay.Name },
             });

        builder.AddProduct(productId6, ProductType.Consumable, new IDs
            {
                { productId6, AppleAppStore.Name },
                { productId6, GooglePlay.Name },
             });
        builder.AddProduct(productId7, ProductType.Consumable, new IDs
            {
                { productId7, AppleAppStore.Name },
                { productId7, GooglePlay.Name },
             });
        builder.AddProduct(productId8, ProductType.Consumable, new IDs
            {
                { productId8, AppleAppStore.Name },
                { productId8, GooglePlay.Name },
             });
        builder.AddProduct(productId9, ProductType.Consumable, new IDs
            {
                { productId9, AppleAppStore.Name },
                { productId9, GooglePlay.Name },
             });

        builder.AddProduct(productId10, ProductType.Consumable, new IDs
            {
                { productId10, AppleAppStore.Name },
                { productId10, GooglePlay.Name },
             });

        // Asynchronous: the store reports back through OnInitialized or OnInitializeFailed on this
        // object, which is why the class implements IStoreListener.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Starts a purchase only when the store is ready and the id is known and available; otherwise
    /// it logs and shows the reason. The result is not returned here but arrives later through
    /// ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    public void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = storeController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    texttestLabel.text = string.Format("Purchasing product asychronously: '{0}'", product.definition.id);

                    // Uses the developer payload from Shop's receipt verification response. That
                    // response must already exist, because a null one throws a
                    // NullReferenceException that the catch below only logs.
                    storeController.InitiatePurchase(product, Shop.instance.receiptVerificationResponse.developerPayLoad);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    texttestLabel.text = "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase";
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
                texttestLabel.text = "BuyProductID FAIL. Not initialized.";
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    /// <summary>
    /// Restores only on iPhone and macOS players. The callback reports only whether the request
    /// succeeded; any restored purchase is delivered separately through ProcessPurchase.
    /// </summary>
    public void RestorePurchase()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Storing both references is what makes IsInitialized true, which unlocks BuyProductID and
    /// RestorePurchase.
    /// </summary>
    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        Debug.Log("OnInitialized : PASS");

        storeController = sc;
        extensionProvider = ep;
    }

    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        // Only logs the failure. The references stay null, so later buy and restore calls report
        // "not initialized", and InitializePurchasing can still be called again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);
    }

    /// <summary>
    /// A userID of "0" sends nothing. For any other value, payLoadd is forwarded unchanged together
    /// with _cur_post_id; userID itself is not sent.
    /// </summary>
    public void GetPayLoad(string userID, string payLoadd)
    {
        if (userID == "0")
        {
            return;
        }

        MadRalvarenRest.Instance.post(_cur_post_id, "verifyGooglePayLoad", payLoadd);
    }

    /// <summary>
    /// The item granted is whatever the latest ProcessPurchase stored in nPerChaseId, not anything
    /// read from resJson.
    /// </summary>
    void GetPayLoadResponse(int id, string resJson)
    {
        Debug.Log("id = " + id + " resJson = " + resJson);

        PayLoadResponse payLoadResponse = new PayLoadResponse();
        // If the reply has no success field, it parses as false and takes the failure branch.
        payLoadResponse = JsonUtility.FromJson<PayLoadResponse>(resJson);

        if (payLoadResponse.success)
        {
            UserItemPayments(nPerChaseId);

            // 전면 광고 노출
            DataManager.Instance.bInterstitial = true;
            DataManager.Instance.SaveData(true, "bInterstitial");
        }
        else
        {
            // On failure the code reuses GPGSManager's result box, with localized text 494 as the
            // title and the numeric detail code as the body.
            GPGSManager.instance.ResultBox.SetActive(true);
            GPGSManager.instance.TitleLabel.text = DataManager.Instance.GetLanguage(494);
            GPGSManager.instance.stateText.text = payLoadResponse.detail.ToString();
        }
    }

    /// <summary>
    /// Grants the reward for one reward id, using the values 1 to 10 that ProcessPurchase assigns.
    /// The checks are separate ifs, but their values are distinct, so at most one branch runs. An
    /// id outside 1 to 10 grants nothing but still reaches the save at the end. Example:
    /// "superset1" maps to 8, which adds 1000 jewels and 40 each of drop, speed and bunno potions,
    /// and sets bSuperSet1.
    /// </summary>
    public void UserItemPayments(int nPerchaseId)
    {
        Debug.Log("iapTest UserItemPayments Start!   nPerchaseId = " + nPerchaseId);

        if (nPerchaseId == 1)//productId1
        {
            // Each jewel pack adds jewels, saves the new nJewel total, refreshes the jewel label,
            // closes the shop and opens the reward page at the given index.
            DataManager.Instance.AddJewel(100);
            DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
            StageManager.Instance.UpdateJuwelLabel();
            Shop.instance.OnClickClosePage();
            ShopRewardPage.instance.OnClickShopJewelRewardPageBtn(1);
        }

        if (nPerchaseId == 2)//productId2
        {
            DataManager.Instance.AddJewel(1200);
            DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
            StageManager.Instance.UpdateJuwelLabel();
            Shop.instance.OnClickClosePage();
            ShopRewardPage.instance.OnClickShopJewelRewardPageBtn(3);
        }

        if (nPerchaseId == 3)//productId3
        {
            DataManager.Instance.AddJewel(1200);
            DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
            StageManager.Instance.UpdateJuwelLabel();
            Shop.instance.OnClickClosePage();
            ShopRewardPage.instance.OnClickShopJewelRewardPageBtn(3);
        }

        if (nPerchaseId == 4)//productId4
        {
            DataManager.Instance.AddJewel(3900);
            DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
            StageManager.Instance.UpdateJuwelLabel();
            Shop.instance.OnClickClosePage();
            Shop.instance.DisActiveSuperSetBtn2();
            ShopRewardPage.instance.OnClickShopJewelRewardPageBtn(4);
        }

        if (nPerchaseId == 5)//productId5
        {
            DataManager.Instance.AddJewel(7000);
            DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
            StageManager.Instance.UpdateJuwelLabel();
            Shop.instance.OnClickClosePage();
            ShopRewardPage.instance.OnClickShopJewelRewardPageBtn(5);
        }

        if (nPerchaseId == 6)//productId6
        {
            DataManager.Instance.AddJewel(20000);
            DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
            StageManager.Instance.UpdateJuwelLabel();
            Shop.instance.OnClickClosePage();
            ShopRewardPage.instance.OnClickShopJewelRewardPageBtn(6);
        }

        if (nPerchaseId == 7)//productId10
        {
            Shop.instance.DisActiveSpesialSetBtn();
            // The piece count is written before UpdateCharacterSkinState runs, so that call sees
            // the new value; IllustratedBook then refreshes its skin data.
            DataManager.Instance.dicCharacterSkinPiece[43] = 5;
            DataManager.Instance.UpdateCharacterSkinState(43, false);
            IllustratedBook.instance.UpdateSkinData();

            DataManager.Instance.AddJewel(1000);
            DataManager.Instance.AddDropPotion(70);
            DataManager.Instance.AddSpeedPotion(70);
            DataManager.Instance.bSkinSet = true;
            DataManager.Instance.SaveData(DataManager.Instance.bSkinSet, "bSkinSet");
            PriminumSerRewardPage.instance.OnClickActiveReward(3);
        }

        if (nPerchaseId == 8)//productId7
        {
            Shop.instance.DisActiveSuperSetBtn1();
            DataManager.Instance.AddJewel(1000);
            DataManager.Instance.AddDropPotion(40);
            DataManager.Instance.AddSpeedPotion(40);
            DataManager.Instance.AddBunnoPotion(40);
            DataManager.Instance.bSuperSet1 = true;
            DataManager.Instance.SaveData(DataManager.Instance.bSuperSet1, "bSuperSet1");
            PriminumSerRewardPage.instance.OnClickActiveReward(1);
        }

        if (nPerchaseId == 9)//productId8
        {
            Shop.instance.DisActiveSuperSetBtn2();

            DataManager.Instance.dicCharacterSkinPiece[48] = 5;
            DataManager.Instance.UpdateCharacterSkinState(48, false);
            IllustratedBook.instance.UpdateSkinData();

            DataManager.Instance.AddJewel(1000);
            DataManager.Instance.AddDropPotion(55);
            DataManager.Instance.AddSpeedPotion(55);
            DataManager.Instance.bSuperSet2 = true;
            DataManager.Instance.SaveData(DataManager.Instance.bSuperSet2, "bSuperSet2");
            PriminumSerRewardPage.instance.OnClickActiveReward(2);
        }

        if (nPerchaseId == 10)//productId9
        {
            Shop.instance.DisActiveAutoTouchBtn();
            AutoTouchBuyReward.instance.OnActiveReward();
        }

        // Runs for every id, including one that matched no branch.
        GPGSManager.instance.SaveBtn();
    }

    /// <summary>
    /// ProcessPurchase writes this field and GetPayLoadResponse reads it, and it holds only the
    /// latest purchase. If two purchases complete before one reply arrives, that reply grants the
    /// second purchase's id.
    /// </summary>
    int nPerChaseId;

    /// <summary>
    /// Records the reward id and grants nothing itself. Returning Complete tells Unity IAP the
    /// consumable is finished, so the store will not deliver it again; the grant waits for a
    /// successful verification reply. An unlisted product id hits default and leaves the previous
    /// nPerChaseId in place.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        switch (args.purchasedProduct.definition.id)
        {
            case productId1:
                nPerChaseId = 1;
                break;
            case productId2:
                nPerChaseId = 2;
                break;
            case productId3:
                nPerChaseId = 3;
                break;
            case productId4:
                nPerChaseId = 4;
                break;
            case productId5:
                nPerChaseId = 5;
                break;
            case productId6:
                nPerChaseId = 6;
                break;
            // Reward ids here do not follow the product numbering: superset1 is 8, superset2 is 9,
            // autotouch is 10 and skin2 is 7. They must stay in step with the branches of
            // UserItemPayments.
            case productId7:
                nPerChaseId = 8;
                break;
            case productId8:
                nPerChaseId = 9;
                break;
            case productId9:
                nPerChaseId = 10;
                break;
            case productId10:
                nPerChaseId = 7;
                break;
            default:
                break;
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific id and the reason; no UI or reward state changes.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
