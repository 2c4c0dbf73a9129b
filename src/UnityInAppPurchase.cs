using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP for the bricks packs, the only products bought with real money. BricksManager adds
/// this component; a bought product goes back to BricksManager.HardPurchaseResult, which checks it
/// with the server and then calls CompletePurchaseProcess. Every failure ends in
/// BricksManager.HardPurchaseFail, so the purchase flags are always cleared.
/// </summary>
public class UnityInAppPurchase : MonoBehaviour, IStoreListener
{
    private IStoreController _StoreController;

    public bool IsInitialized
    {
        get { return _StoreController != null; }
    }

    #region[Initialize]
    private void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(Lib.Str._25BricksPack, ProductType.Consumable);
        builder.AddProduct(Lib.Str._125BricksPack, ProductType.Consumable);
        builder.AddProduct(Lib.Str._500BricksPack, ProductType.Consumable);
        builder.AddProduct(Lib.Str._1250BricksPack, ProductType.Consumable);
        builder.AddProduct(Lib.Str._2500BricksPack, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        _StoreController = controller;
        Debug.Log("UnityInAppPurchase Initialized");
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogWarning("UnityInAppPurchase Initialize Failed: " + error);
    }
    #endregion[Initialize]

    #region[Purchase]
    /// <summary>
    /// The store's localized price, e.g. "$0.99".
    /// </summary>
    public string ProductPrice(string productID)
    {
        return _StoreController.products.WithID(productID).metadata.localizedPriceString;
    }

    public void BuyProductID(string productID)
    {
        Product product = IsInitialized ? _StoreController.products.WithID(productID) : null;

        if (product != null && product.availableToPurchase)
        {
            _StoreController.InitiatePurchase(product);
        }
        else
        {
            Debug.LogWarning("BuyProductID Failed: " + productID);
            BricksManager.Instance.HardPurchaseFail();
        }
    }

    /// <summary>
    /// Left Pending until the server has checked it, so the store delivers it again if the game
    /// stops before then.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        BricksManager.Instance.HardPurchaseResult(args.purchasedProduct);
        return PurchaseProcessingResult.Pending;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.LogWarning("Purchase Failed: " + product.definition.id + " (" + failureReason + ")");
        BricksManager.Instance.HardPurchaseFail();
    }

    public void CompletePurchaseProcess(Product product)
    {
        _StoreController.ConfirmPendingPurchase(product);
    }
    #endregion[Purchase]
}
