/*
 * Keeps the player's brick balance as a static cache and runs hard (store) and soft purchases
 * against the backend that DataManager.ServerDeveloper selects, Solravio or Talnerix. Each public
 * entry point only dispatches to a backend-specific coroutine. Each coroutine starts a
 * ServerManager request, waits on that request's busy flag with WaitWhile, then copies the outcome
 * into the public _on...Purchase and _is...PurchaseSuccess fields that other code reads. A hard
 * purchase takes two calls in order: HardPurchaseStart checks the balance and opens the store,
 * then HardPurchaseResult or HardPurchaseFail must follow to clear _onHardPurchase. Three lookup
 * methods turn store product ids and numeric server ids into server codes or into type and amount
 * pairs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

using static Lib.Enum;


public class BricksManager : MonoBehaviour
{
    #region[Singleton]
    /// <summary>
    /// Cached instance. Unity's overloaded null check also treats a destroyed component as null, so
    /// the getter searches again after the object is gone.
    /// </summary>
    private static BricksManager _Manager;
    /// <summary>
    /// Returns the cached manager, else one already in the scene, else a new GameObject carrying a
    /// fresh component, so callers get an instance even when none was placed in the scene.
    /// </summary>
    public static BricksManager Instance
    {
        get
        {
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(BricksManager)) as BricksManager;
                if (_Manager == null)
                {
                    GameObject newObject = new GameObject("bricksManager");
                    _Manager = newObject.AddComponent<BricksManager>();
                }
            }

            return _Manager;
        }
    }
    #endregion[Singleton]

    /// <summary>
    /// Requests the current balance from the selected backend. Any other ServerDeveloper value
    /// sends nothing. The coroutines below wait on the server's busy flag after this same call, so
    /// the balance should not be assumed ready when this returns.
    /// </summary>
    public static void Initialize()
    {
        if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
        {
            ServerManager_Solravio.Instance.GetBricksBalance();
        }
        else if (DataManager.ServerDeveloper == ServerDeveloper.Talnerix)
        {
            ServerManager_Talnerix.Instance.GetBricksBalance();
        }
    }

    #region[Bricks]
    /// <summary>
    /// Local copy of the balance. Being private, it is written only through SetBricks.
    /// </summary>
    private static int _bricks;

    public static int CurrentBricks
    {
        get { return _bricks; }
    }

    /// <summary>
    /// Overwrites the cache with the given amount. It flags the status bar as outdated on every
    /// call, even when the amount is unchanged.
    /// </summary>
    public static void SetBricks(string method, int bricksAmount)
    {
        _bricks = bricksAmount;
        NGUIStatus_StatusBar._isOutdated = true;
    }
    #endregion[Bricks]

    #region[UnityInAppPurchase]
    // Unity IAP
    public UnityInAppPurchase _UnityInApp;

    private void Start()
    {
        // The IAP component is created at runtime on this same GameObject, so the hard-purchase
        // coroutines depend on Start having run first.
        _UnityInApp = gameObject.AddComponent<UnityInAppPurchase>();
    }

    /// <summary>
    /// True from the start of a hard purchase until the server result is recorded or
    /// HardPurchaseFail runs. Read _isHardPurchaseSuccess only once this is false, because it keeps
    /// the previous purchase's value while a new one is in progress.
    /// </summary>
    public bool _onHardPurchase;
    public bool _isHardPurchaseSuccess;

    /// <summary>
    /// A ServerDeveloper other than the two handled ones starts nothing and leaves both flags
    /// untouched.
    /// </summary>
    public void HardPurchaseStart(string productID)
    {
        if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
        {
            StartCoroutine(Solravio_HardPurchaseStart(productID));
        }
        else if (DataManager.ServerDeveloper == ServerDeveloper.Talnerix)
        {
            StartCoroutine(Talnerix_HardPurchaseStart(productID));
        }
    }

    IEnumerator Solravio_HardPurchaseStart(string productID)
    {
        _onHardPurchase = true;

        // 현재 유저의 벽돌개수를 체크
        ServerManager_Solravio.Instance.GetBricksBalance();
        // WaitWhile re-checks the busy flag each frame, so the coroutine stays suspended until the
        // balance request finishes. If the flag never clears, the store is never opened and
        // _onHardPurchase stays true.
        yield return new WaitWhile(() => ServerManager_Solravio.Instance._isGettingBricksBalance);

        if (ServerManager_Solravio.Instance._isGetBricksBalanceSuccess)
        {
            // On success _onHardPurchase is left true here; it is cleared later by
            // HardPurchaseResult or HardPurchaseFail.
            _UnityInApp.BuyProductID(productID);
        }
        else
        {
            _isHardPurchaseSuccess = false;
            _onHardPurchase = false;
        }
    }

    IEnumerator Talnerix_HardPurchaseStart(string productID)
    {
        _onHardPurchase = true;

        // 현재 유저의 벽돌개수를 체크
        ServerManager_Talnerix.Instance.GetBricksBalance();
        yield return new WaitWhile(() => ServerManager_Talnerix.Instance._isGettingBricksBalance);

        // Talnerix reports success as API code 100; any other code aborts before the store
        // purchase is opened.
        if (ServerManager_Talnerix.Instance._getBricksBalanceApiCode == 100)
        {
            _UnityInApp.BuyProductID(productID);
        }
        else
        {
            _isHardPurchaseSuccess = false;
            _onHardPurchase = false;
        }
    }

    /// <summary>
    /// Second half of a hard purchase. It takes the Product the store completed and has the backend
    /// validate it by transaction id and the server code mapped from the product's definition id.
    /// </summary>
    public void HardPurchaseResult(Product product)
    {
        if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
        {
            StartCoroutine(Solravio_HardPurchaseResult(product));
        }
        else if (DataManager.ServerDeveloper == ServerDeveloper.Talnerix)
        {
            StartCoroutine(Talnerix_HardPurchaseResult(product));
        }
    }

    IEnumerator Solravio_HardPurchaseResult(Product product)
    {
        // 결제결과를 가지고 유니티서버를 통해 서버에서 영수증 유효성검증
        ServerManager_Solravio.Instance.DoHardPurchase(product.transactionID, HardPurchaseID(product.definition.id));
        
        yield return new WaitWhile(() => ServerManager_Solravio.Instance._isDoingHardPurchase);

        _isHardPurchaseSuccess = ServerManager_Solravio.Instance._isDoHardPurchaseSuccess;

        // The store transaction is completed whether or not the backend accepted it.
        // _onHardPurchase is cleared only after the success flag is written, so anyone polling
        // _onHardPurchase sees the final result.
        _UnityInApp.CompletePurchaseProcess(product);
        _onHardPurchase = false;
    }

    IEnumerator Talnerix_HardPurchaseResult(Product product)
    {
        ServerManager_Talnerix.Instance.DoHardPurchaseBalance(product.transactionID, HardPurchaseID(product.definition.id));

        yield return new WaitWhile(() => ServerManager_Talnerix.Instance._isDoingHardPurchase);

        _isHardPurchaseSuccess = ServerManager_Talnerix.Instance._doHardPurchaseApiCode == 100;

        _UnityInApp.CompletePurchaseProcess(product);
        _onHardPurchase = false;
    }

    /// <summary>
    /// Ends a hard purchase as failed and clears _onHardPurchase so anything waiting on it can
    /// proceed.
    /// </summary>
    public void HardPurchaseFail()
    {
        _isHardPurchaseSuccess = false;
        _onHardPurchase = false;
    }
    #endregion[IAP]

    #region[UnityInAppPurchase]
    /// <summary>
    /// Same pattern as the hard-purchase flags, but a soft purchase is a single server call, so the
    /// coroutine clears _onSoftPurchase itself.
    /// </summary>
    public bool _onSoftPurchase;
    public bool _isSoftPurchaseSuccess;

    public void SoftPurchaseStart(string productID)
    {
        if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
        {
            StartCoroutine(Solravio_SoftPurchaseStart(productID));
        }
        else if (DataManager.ServerDeveloper == ServerDeveloper.Talnerix)
        {
            StartCoroutine(Talnerix_SoftPurchaseStart(productID));
        }
    }

    IEnumerator Solravio_SoftPurchaseStart(string productID)
    {
        _onSoftPurchase = true;

        // The store id is mapped before sending. An unknown id yields string.Empty, which is
        // passed on as is.
        ServerManager_Solravio.Instance.DoSoftPurchase(SoftPurchaseID(productID));

        yield return new WaitWhile(() => ServerManager_Solravio.Instance._isDoingSoftPurchase);

        _isSoftPurchaseSuccess = ServerManager_Solravio.Instance._isDoSoftPurchaseSuccess;

        _onSoftPurchase = false;
    }

    IEnumerator Talnerix_SoftPurchaseStart(string productID)
    {
        _onSoftPurchase = true;

        // Talnerix is sent the locally cached balance with the spend request, so it should be
        // current before a soft purchase.
        ServerManager_Talnerix.Instance.DoSoftPurchaseBalance(CurrentBricks, SoftPurchaseID(productID));

        yield return new WaitWhile(() => ServerManager_Talnerix.Instance._isDoingSoftPurchase);

        _isSoftPurchaseSuccess = ServerManager_Talnerix.Instance._doSoftPurchaseApiCode == 100;

        _onSoftPurchase = false;
    }
    #endregion[]

    /// <summary>
    /// Maps a brick-pack store id to the server's purchase code by exact, case-sensitive string
    /// match; for example the 500-brick pack id returns "21". Any other id logs a warning and
    /// returns string.Empty, which the result coroutines forward without checking.
    /// </summary>
    public string HardPurchaseID(string productID)
    {
        if (productID == "com.prilalix.jamesbomb.25brickspack")
            return "19";
        else if (productID == "com.prilalix.jamesbomb.125brickspack")
            return "20";
        else if (productID == "com.prilalix.jamesbomb.500brickspack")
            return "21";
        else if (productID == "com.prilalix.jamesbomb.1250brickspack")
            return "22";
        else if (productID == "com.prilalix.jamesbomb.2500brickspack")
            return "23";
        else
        {
            Debug.LogWarning("HardPurchase ProductID Mismatch");
            return string.Empty;
        }
    }

    /// <summary>
    /// Same exact-match lookup for items bought with the soft balance: coin packs, deluxe card
    /// packs, a key and heart packs. For example, the 5-heart pack id returns "66" and the
    /// infinite-heart id returns "9".
    /// </summary>
    public string SoftPurchaseID(string productID)
    {
        if (productID == "com.prilalix.jamesbomb.1000coinpack")
            return "24";
        else if (productID == "com.prilalix.jamesbomb.5000coinpack")
            return "25";
        else if (productID == "com.prilalix.jamesbomb.20000coinpack")
            return "26";
        else if (productID == "com.prilalix.jamesbomb.50000coinpack")
            return "27";
        else if (productID == "com.prilalix.jamesbomb.100000coinpack")
            return "28";
        else if (productID == "com.prilalix.jamesbomb.1deluxecardpack")
            return "31";
        else if (productID == "com.prilalix.jamesbomb.5deluxecardpack")
            return "32";
        else if (productID == "com.prilalix.jamesbomb.1key")
            return "64";
        else if (productID == "com.prilalix.jamesbomb.1heart")
            return "65";
        else if (productID == "com.prilalix.jamesbomb.5heart")
            return "66";
        else if (productID == "com.prilalix.jamesbomb.infiniteheart")
            return "9";
        else
        {
            Debug.LogWarning("SoftPurchase ProductID Mismatch");
            return string.Empty;
        }
    }

    /// <summary>
    /// Maps a numeric server product id to a new two-element list, with the type at index 0 and the
    /// amount at index 1; for example 45 gives {0, 5000}. Each call allocates a fresh list, so
    /// callers may modify it. Ids not listed log a warning and return null, so callers must check
    /// before indexing.
    /// </summary>
    public static List<int> ServerProductID(int productID)
    {
        // Type, Amount

        if (productID == 1) // 클래식
            return new List<int> { 10, 1 };
        if (productID == 2) // 사파리
            return new List<int> { 11, 2 };
        if (productID == 3) // 코인
            return new List<int> { 0, 3 };
        if (productID == 4) // 덱
            return new List<int> { 12, 100 };
        // This is the only pair with a negative amount, -1.
        if (productID == 9) // 무한하트
            return new List<int> { 10, (-1) };
        
        if (productID == 12) // 하트x5
            return new List<int> { 10, 5 };
        if (productID == 13) // 하트x10
            return new List<int> { 10, 10 };
        if (productID == 14) // 사파리 하트x5
            return new List<int> { 11, 5 };
        if (productID == 15) // 사파리 하트x10
            return new List<int> { 11, 10 };
        
        if (productID == 35) // 클래식 카드
            return new List<int> { 1, 1 };
        if (productID == 36) // 사파리 카드
            return new List<int> { 2, 1 };
        if (productID == 37) // 와이드 카드
            return new List<int> { 3, 1 };
        if (productID == 38) // 케이브 카드
            return new List<int> { 4, 1 };
        if (productID == 39) // Quest
            return new List<int> { 5, 1 };
        if (productID == 40) // 열쇠
            return new List<int> { 9, 1 };
       
        // Ids 41 to 63 raise the coin amount by 1000 per id and skip 47: 41 gives 1000, 48 gives
        // 7000 and 63 gives 22000. An input of 47 falls through to null.
        if (productID == 41) // 코인 1000개
            return new List<int> { 0, 1000 };
        if (productID == 42) // 코인 2000개
            return new List<int> { 0, 2000 };
        if (productID == 43) // 코인 3000개
            return new List<int> { 0, 3000 };
        if (productID == 44) // 코인 4000개
            return new List<int> { 0, 4000 };
        if (productID == 45) // 코인 5000개
            return new List<int> { 0, 5000 };
        if (productID == 46) // 코인 6000개
            return new List<int> { 0, 6000 };
        if (productID == 48) // 코인 7000개
            return new List<int> { 0, 7000 };
        if (productID == 49) // 코인 8000개
            return new List<int> { 0, 8000 };
        if (productID == 50) // 코인 9000개
            return new List<int> { 0, 9000 };
        if (productID == 51) // 코인 10000개
            return new List<int> { 0, 10000 };
        
        if (productID == 52) // 코인 11000개
            return new List<int> { 0, 11000 };
        if (productID == 53) // 코인 12000개
            return new List<int> { 0, 12000 };
        if (productID == 54) // 코인 13000개
            return new List<int> { 0, 13000 };
        if (productID == 55) // 코인 14000개
            return new List<int> { 0, 14000 };
        if (productID == 56) // 코인 15000개
            return new List<int> { 0, 15000 };
        if (productID == 57) // 코인 16000개
            return new List<int> { 0, 16000 };
        if (productID == 58) // 코인 17000개
            return new List<int> { 0, 17000 };
        if (productID == 59) // 코인 18000개
            return new List<int> { 0, 18000 };
        if (productID == 60) // 코인 19000개
            return new List<int> { 0, 19000 };
        if (productID == 61) // 코인 20000개
            return new List<int> { 0, 20000 };
        
        if (productID == 62) // 코인 21000개
            return new List<int> { 0, 21000 };
        if (productID == 63) // 코인 22000개
            return new List<int> { 0, 22000 };

		if (productID == 67) // 코인 100개
			return new List<int> { 0, 100 };
		if (productID == 68) // 하트x3
			return new List<int> { 10, 3 };
		if (productID == 69) // 코인 150개
			return new List<int> { 0, 150 };
		// Returns the same pair {2, 1} as id 36, so distinct ids can share a result and the pair
		// cannot be mapped back to one id.
		if (productID == 70) // 로빈훗
			return new List<int> { 2, 1 };
		if (productID == 71) // 코인 200개
			return new List<int> { 0, 200 };
		if (productID == 72) // 하트x5
			return new List<int> { 10, 5 };
		if (productID == 73) // 질투
			return new List<int> { 2, 2 };

		Debug.LogWarning("ProductID Mismatch");
        return null;
    }


}
