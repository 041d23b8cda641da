using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These are static so the store connection outlives this component, and a new instance's Start
    /// skips initializing again.
    /// </summary>
    private static IStoreController m_StoreController; // 스토어 컨트롤러 (구매 시스템 제공자와 상호작용)
    private static IExtensionProvider m_StoreExtensionProvider; // 스토어 확장 프로바이더 (플랫폼 전용 확장 제공)

    public static string kProductNameruby15000 = "ruby_15000";
    public static string kProductNameruby50000 = "ruby_50000";
    public static string kProductNameruby90000 = "ruby_90000";
    public static string kProductNameruby200000 = "ruby_200000";
    public static string kProductNameruby700000 = "ruby_700000";

    /// <summary>
    /// Each store code equals its product name, so the same string identifies the product in this
    /// app and on Google Play.
    /// </summary>
    private static string kProductCoderuby15000 = "ruby_15000";
    private static string kProductCoderuby50000 = "ruby_50000";
    private static string kProductCoderuby90000 = "ruby_90000";
    private static string kProductCoderuby200000 = "ruby_200000";
    private static string kProductCoderuby700000 = "ruby_700000"; 

    private void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing(); // 구매 시스템 초기화 호출
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized()) { return; } // 이미 초기화된 경우 종료
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance()); // 구매 시스템 설정자 초기화

        // 제품 추가
        // 코드, 보석 상품 
        builder.AddProduct(kProductNameruby15000, ProductType.Consumable, new IDs { { kProductCoderuby15000, GooglePlay.Name } });
        builder.AddProduct(kProductNameruby50000, ProductType.Consumable, new IDs { { kProductCoderuby50000, GooglePlay.Name } });
        builder.AddProduct(kProductNameruby90000, ProductType.Consumable, new IDs { { kProductCoderuby90000, GooglePlay.Name } });
        builder.AddProduct(kProductNameruby200000, ProductType.Consumable, new IDs { { kProductCoderuby200000, GooglePlay.Name } });
        builder.AddProduct(kProductNameruby700000, ProductType.Consumable, new IDs { { kProductCoderuby700000, GooglePlay.Name } });

        // Initialization is asynchronous. The controller and provider are only set later in
        // OnInitialized, and purchases are ignored until then.
        UnityPurchasing.Initialize(this, builder); // 설정된 제품으로 구매 시스템 초기화
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null; // 컨트롤러와 프로바이더가 모두 초기화되었는지 확인
    }

    // 제품 ID로 구매 시도
    public void BuyProductID(string productId)
    {
        // Calls made before initialization, or for an unknown or unavailable product ID, do
        // nothing and report nothing.
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId); // 구매할 제품 가져오기

            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product); // 구매 시작
            }
            else
            {
            }
        }
        else
        {
        }
    }

    // 이전 구매 복원
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            return; // 구매 시스템이 초기화되지 않은 경우 종료
        }

        // Restoring runs only on Apple platforms. Elsewhere this method does nothing.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>(); // Apple 확장 가져오기
            apple.RestoreTransactions((result) =>
            {
                // 복원 완료 시 호출되는 콜백
            });
        }
        else
        {
        }
    }

    // 구매 시스템 초기화 성공 시 호출
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller; // 컨트롤러 저장
        m_StoreExtensionProvider = extensions; // 프로바이더 저장
    }

    // 구매 시스템 초기화 실패 시 호출
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
          // IDs are matched exactly and case-sensitively. An unmatched ID grants nothing but still
          // falls through to Complete.
          if(String.Equals(args.purchasedProduct.definition.id,kProductNameruby15000, StringComparison.Ordinal))
        {
            DataManager.Instance.haveRuby.Value+=15000;
        }
        else if(String.Equals(args.purchasedProduct.definition.id,kProductNameruby50000, StringComparison.Ordinal))
        {
            DataManager.Instance.haveRuby.Value+=50000;
        }
        else if(String.Equals(args.purchasedProduct.definition.id,kProductNameruby90000, StringComparison.Ordinal))
        {
            DataManager.Instance.haveRuby.Value+=90000;
        }
        else if(String.Equals(args.purchasedProduct.definition.id,kProductNameruby200000, StringComparison.Ordinal))
        {
            DataManager.Instance.haveRuby.Value+=200000;
        }
        else if(String.Equals(args.purchasedProduct.definition.id,kProductNameruby700000, StringComparison.Ordinal))
        {
            DataManager.Instance.haveRuby.Value+=700000;
        }
        else
        {
        }

        // Complete tells Unity IAP the consumable is finished and won't be delivered again, so the
        // ruby must be added before returning.
        return PurchaseProcessingResult.Complete; // 구매 처리 결과 반환
    }

    // 구매 실패 시 호출
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }
}
