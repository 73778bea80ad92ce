/*
 * Sells and restores a single non-consumable upgrade through Unity IAP and reports each outcome in
 * one dialog. Start begins store initialization once. The store then calls OnInitialized, which
 * fills the static controller and extension provider that buying and restoring depend on. Purchase
 * results arrive in ProcessPurchase or OnPurchaseFailed. Each path shows MyDialogHolder with a
 * title from Main.purchaseTXT (10 for buying, 11 for restoring) and a status line from the same
 * array.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Purchasing;

public class MyIAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so a connection made by one instance is reused by later instances instead of
    /// initializing again.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    [SerializeField]
    private TextMeshProUGUI t_info1, t_info2;
    [SerializeField]
    private GameObject MyDialogHolder;

    /// <summary>
    /// This is the only product id the code uses. InitializePurchasing maps it to separate store
    /// ids for the Apple App Store and Google Play, and ProcessPurchase compares against it.
    /// </summary>
    private static string kProductIDNonConsumable = "Upgrade";
    private static string kProductNameAppleNonConsumable = "com.zenteria.dungeoncrash.upgrade";
    private static string kProductNameGooglePlayNonConsumable = "com.zenteria.dungeoncrash.upgradeandroid";

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable, new IDs
        {
            { kProductNameAppleNonConsumable, AppleAppStore.Name },
            { kProductNameGooglePlayNonConsumable, GooglePlay.Name },
        });

        // Initialization is asynchronous: this call returns at once, and the store answers later
        // through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyNonConsumable()
    {
        BuyProductID(kProductIDNonConsumable);
    }


    /// <summary>
    /// Status index 0 means the purchase was handed to the store, 1 that the product is unknown or
    /// not purchasable, 2 that the store is not ready, and 3 that an exception was thrown, with its
    /// text appended. The dialog opens before InitiatePurchase, so the later result callback
    /// overwrites its status line.
    /// </summary>
    private void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    MyDialogHolder.SetActive(true);
                    t_info1.text = Main.purchaseTXT[10];
                    t_info2.text = Main.purchaseTXT[0];
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    MyDialogHolder.SetActive(true);
                    t_info1.text = Main.purchaseTXT[10];
                    t_info2.text = Main.purchaseTXT[1];
                }
            }

            else
            {
                MyDialogHolder.SetActive(true);
                t_info1.text = Main.purchaseTXT[10];
                t_info2.text = Main.purchaseTXT[2];
            }

        }
        catch (Exception e)
        {
            MyDialogHolder.SetActive(true);
            t_info1.text = Main.purchaseTXT[10];
            t_info2.text = Main.purchaseTXT[3] + e;
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            MyDialogHolder.SetActive(true);
            t_info1.text = Main.purchaseTXT[11];
            t_info2.text = Main.purchaseTXT[2];
            return;
        }

        // Only Apple platforms get an explicit restore request, whose callback appends the bool
        // result to message 5. Other platforms just show message 6.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            MyDialogHolder.SetActive(true);
            t_info1.text = Main.purchaseTXT[11];
            t_info2.text = Main.purchaseTXT[4];
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                MyDialogHolder.SetActive(true);
                t_info1.text = Main.purchaseTXT[11];
                t_info2.text = Main.purchaseTXT[5] + result;
            });
        }
        else
        {
            MyDialogHolder.SetActive(true);
            t_info1.text = Main.purchaseTXT[11];
            t_info2.text = Main.purchaseTXT[6];
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Only logs the error. The static fields stay null, so later buy or restore calls show message
    /// 2.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Restored transactions also arrive here. Only the upgrade id calls
    /// DCManager.Instance.ReturnAchatOK(), and any other product shows message 8. Returning
    /// Complete in both branches tells Unity IAP the purchase is finished, so it is not delivered
    /// again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            MyDialogHolder.SetActive(true);
            t_info1.text = Main.purchaseTXT[10];
            t_info2.text = Main.purchaseTXT[7];
            DCManager.Instance.ReturnAchatOK();
        }

        else
        {
            MyDialogHolder.SetActive(true);
            t_info1.text = Main.purchaseTXT[10];
            t_info2.text = Main.purchaseTXT[8];
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        MyDialogHolder.SetActive(true);
        t_info1.text = Main.purchaseTXT[10];
        t_info2.text = Main.purchaseTXT[9] + failureReason;
    }

    // ----------- BUTTON -------------------//
    public void CloseScroll()
    {
        MyDialogHolder.SetActive(false);
    }
}
