/*
 * Runs the card pack scene. A pack chosen on the panel is stored in _SelectedCardPack, confirmed
 * through a popup and paid for in coins or bricks. It is then rolled into cards that are appended
 * to the saved card list, saved, shown through a card effect and tallied into PlayerPref counters.
 * Brick payments run as a coroutine that waits on a server manager for the balance, then on
 * BricksManager for a soft purchase, with the loading widget marked active meanwhile. Start must
 * run before the loader, widget or Escape handling are used; on a first play it starts a short
 * tutorial and Escape stays off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Util;
using static Lib.Enum;

public class CardManager : MonoBehaviour
{
    /// <summary>
    /// Cached instance: null until Instance is first read.
    /// </summary>
    private static CardManager _Manager = null;
    [HideInInspector]
    public NGUICard_CardPack _SelectedCardPack;
    /// <summary>
    /// Created on the first pick in the scene and kept. Later picks hand it a new card array and
    /// call Retry instead of building another effect.
    /// </summary>
    private NGUICard_Effect _CardEffect;
    private NGUILoad_SceneLoad _SceneLoad;
    /// <summary>
    /// Created in Start; Purchase keeps its _isActive flag true for the whole brick payment.
    /// </summary>
    private NGUILoad_LoadingWidget _LoadingWidget;
    /// <summary>
    /// Store tab to open from a shortfall popup: Purchase sets 1 when coins are short and 0 when
    /// bricks are short, and ToStore copies it into StoreManager.TabIndex.
    /// </summary>
    public int _storeTabIndex;
    /// <summary>
    /// Written by GetBricksBalance and read by Purchase right after that coroutine finishes.
    /// </summary>
    private bool _getBricksBalanceSuccess;

    /// <summary>
    /// Pack levels as _cardLevel holds them: 1 normal, 2 rare (deluxe), 3 super. Pick names the
    /// rare pack First and the super pack Second; its comments give Second a base card level of 3.
    /// </summary>
    public class CardLevel
    {
        public const int Normal = 1;
        public const int Rare   = 2;
        public const int Super  = 3;
        public const int First  = Rare;
        public const int Second = Super;
    }

    /// <summary>
    /// Reuses a CardManager already in the scene, or else spawns one on a new object named
    /// cardManager.
    /// </summary>
    public static CardManager Instance
    {
        get
        {
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(CardManager)) as CardManager;

                if (_Manager == null)
                {
                    GameObject spawned = new GameObject("cardManager");
                    _Manager = spawned.AddComponent<CardManager>();
                }
            }

            return _Manager;
        }
    }

    private void Start()
    {
        OtherNGUI.StatusBar(GameObject.Find("scene_Panel"), false);
        _SceneLoad = OtherNGUI.SceneLoad(GameObject.Find("scene_Panel"));
        _LoadingWidget = OtherNGUI.LoadingBar(GameObject.Find("loading_Panel"));
        // The loading widget is pointed at this manager's GameObject.
        _LoadingWidget._targetObject = this.gameObject;

        AudioManager.Instance.PlayGameBGM("80_arcadeFunk");

        // On a first play the tutorial story starts, and Update ignores Escape for as long as
        // TitleManager._firstPlay stays set.
        if (TitleManager._firstPlay)
        {
            StartCoroutine(TutorialStart());
        }
    }

    /// <summary>
    /// Escape acts on the first matching popup in a fixed order and then returns. The two
    /// description popups are confirmed without returning, so the same press can also close a popup
    /// further down the list or leave the scene.
    /// </summary>
    private void Update()
    {
        //ESC키 눌렀을 때
        //Escape
        if (!TitleManager._firstPlay && Input.GetKeyUp(KeyCode.Escape))
        {
            //Loading Widget 실행 중이면 무시
            //Ignore when Loading Widget is running
            GameObject loadingWidget = GameObject.Find("widget_Loading");
            if (loadingWidget != null && (loadingWidget.GetComponent<NGUILoad_LoadingWidget>()._isActive))
            {
                return;
            }
            //Description 있으면 확인 버튼
            //Description present -> Confirme button
            GameObject description = GameObject.Find("popUp_Description");
            if (description != null)
            {
                description.GetComponent<NGUIPopUp_Description>().OnClick();
            }
            //Skill Description 있으면 확인 버튼
            //Skill Description present -> Confirme button
            GameObject skillDescription = GameObject.Find("popUp_SkillDescription");
            if (skillDescription != null)
            {
                skillDescription.GetComponent<NGUIPopUp_SkillDescription>().OnClick();
            }
            //Card Info 있으면 확인 버튼
            //Card Info present -> Confirme button
            GameObject cardInfo = GameObject.Find("popUp_CardInfo");
            if (cardInfo != null)
            {
                cardInfo.GetComponent<NGUIPopUp_CardInfo>().OnClick();
                return;
            }
            //일반 Info 있으면 확인 버튼
            //Info present -> Confirme Button
            GameObject info = GameObject.Find("popUp_Info");
            if(info != null)
            {
                info.GetComponent<NGUIPopUp_Info>().ExitButton();
                return;
            }
            //Card Pack 있으면 닫기 버튼
            //Card Pack present -> Close Button
            GameObject cardPackPanel = GameObject.Find("popUp_CardPack");
            if (cardPackPanel != null)
            {
                cardPackPanel.GetComponent<NGUICard_PopUp_CardPack>().Button(PopUpButton.Close);
                return;
            }
            //Single Card Pack 있으면 확인 버튼
            //Single Card Pack present -> Confirm Button
            GameObject cardPackSinglePanel = GameObject.Find("effect_SingleCardPack");
            if (cardPackSinglePanel != null)
            {
                // In dev mode Escape cancels the reveal effect, otherwise it presses OK; the
                // multi-card effect below follows the same rule.
                if (DataManager.IsDev)
                {
                    cardPackSinglePanel.GetComponent<NGUICard_Effect>().CancelEffect();
                }
                else
                {
                    cardPackSinglePanel.GetComponent<NGUICard_Effect>().OKButton();
                }
                return;
            }
            //Multiple Card Pack 있으면 확인 버튼
            //Multiple Card Pack present -> Confirm Button
            GameObject cardPackMultiplePanel = GameObject.Find("effect_MultipleCardPack");
            if (cardPackMultiplePanel != null)
            {
                if (DataManager.IsDev)
                {
                    cardPackMultiplePanel.GetComponent<NGUICard_Effect>().CancelEffect();
                }
                else
                {
                    cardPackMultiplePanel.GetComponent<NGUICard_Effect>().OKButton();
                }
                return;
            }
            //Keyboard 있으면 확인 버튼
            //Keyboard present -> Confirm button
            GameObject keyboard = GameObject.Find("popUp_Keyboard");
            if(keyboard != null)
            {
                keyboard.GetComponent<NGUIPopUp_Keyboard>().ExitButton();
                return;
            }

            // Only reached when none of the listed popups exists.
            BackButton();
        }
    }

    public void CardPackButton(NGUICard_CardPack cardPack)
    {
        // Refuses to open a pack once the saved card count is above Lib.Bal._maxSavedCard. With a
        // limit of 100, a list of 100 cards still opens the popup, while 101 shows the info popup
        // instead.
        if (DataManager.SavedCardList.Count > Lib.Bal._maxSavedCard)
        {
            OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50005);
            return;
        }
        AudioManager.Instance.PlayClip(AudioClipList.Other1, Lib.Aud._button);
        // The pack is stored before the popup opens because Repick and Purchase read it later.
        _SelectedCardPack = cardPack;
        OtherNGUI.CardPackPopUp(GameObject.Find("popUp_Panel"), _SelectedCardPack);
    }

    public void Repick()
    {
        // Same card limit as CardPackButton, but it reopens the popup for the pack already stored
        // and plays no button sound.
        if (DataManager.SavedCardList.Count > Lib.Bal._maxSavedCard)
        {
            OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50005);
            return;
        }
        OtherNGUI.CardPackPopUp(GameObject.Find("popUp_Panel"), _SelectedCardPack);
    }

    public void ToStore()
    {
        // StoreManager.TabIndex is static, so the chosen tab survives the scene load that follows.
        StoreManager.TabIndex = _storeTabIndex;
        _SceneLoad.LoadWithBlack(SceneNum.Store);
    }

    public void PickConfirmed()
    {
        // Runs as a coroutine because a brick payment waits for server replies across several
        // frames.
        StartCoroutine(Purchase());
    }

    private IEnumerator Purchase()
    {
        // Stays false on every failed path (short coins, failed balance fetch, short bricks,
        // declined purchase) and for any other currency type, so Pick runs only after a payment
        // succeeded.
        bool _isPurchaseSuccess = false;
        //Coin으로 구매했을 때
        //Coin purchase
        if (_SelectedCardPack._currencyType == (int)Currency.Coin)
        {
            // Coins are checked and deducted locally through MarketManager with no waiting. For
            // example, a 500-coin pack with 480 saved coins fails and points the store at tab 1.
            if (MarketManager.SavedCoin >= (int)(_SelectedCardPack._currencyAmount))
            {
                MarketManager.ChangeCoin(this.name, -(int)(_SelectedCardPack._currencyAmount));
                _isPurchaseSuccess = true;
            }
            else
            {
                _storeTabIndex = 1;
                OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50006, new EventDelegate(ToStore));
            }
        }
        //Brick으로 구매 했을 경우
        //Blick purchase
        else if (_SelectedCardPack._currencyType == (int)Currency.Brick)
        {
            // The widget is marked active for the whole brick path and cleared at the end of every
            // brick branch, including the failures.
            _LoadingWidget._isActive = true;
            //Brick 잔액 갱신
            //Brick balance update
            yield return GetBricksBalance();
            //Brick 잔액 가져오기 성공
            //Get Brick balance success
            if (_getBricksBalanceSuccess)
            {
                //Brick 잔액이 충분
                //Brick balance enough
                if (BricksManager.CurrentBricks >= (int)(_SelectedCardPack._currencyAmount))
                {
                    string _productID;
                    // A single-card pack uses the one-pack product ID; any other card amount uses
                    // the five-pack ID.
                    if (_SelectedCardPack._cardAmount == CardPackCardAmount.Single)
                    {
                        _productID = "com.prilalix.jamesbomb.1deluxecardpack";
                    }
                    else
                    {
                        _productID = "com.prilalix.jamesbomb.5deluxecardpack";
                    }
                    // SoftPurchaseStart begins the purchase, and WaitWhile then re-checks
                    // _onSoftPurchase every frame until it clears before the success flag is read.
                    BricksManager.Instance.SoftPurchaseStart(_productID);
                    yield return new WaitWhile(()=> BricksManager.Instance._onSoftPurchase);
                    //Purchase 승인 했으면
                    //Approved purchase
                    if (BricksManager.Instance._isSoftPurchaseSuccess)
                    {
                        _isPurchaseSuccess = true;
                    }
                }
                //Brick 잔액 부족
                //Brick balance not enough
                else
                {
                    _storeTabIndex = 0;
                    OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50090, new EventDelegate(ToStore));
                }
            }
            //Brick 잔액 가져오기 실패
            //Failed to get Blick balance
            else
            {
                OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50093);
            }
            _LoadingWidget._isActive = false;
        }

        //구매 성공했을 때
        //Purchase Success
        if (_isPurchaseSuccess)
        {
            // Cards are rolled only after payment: in the same frame for coins, and after the
            // server waits for bricks.
            Pick();
        }
        yield break;
    }

    /// <summary>
    /// Fills _getBricksBalanceSuccess for the server chosen by DataManager.ServerDeveloper. It
    /// registers the player first if needed, requests the balance and waits for the reply. The two
    /// branches judge success differently: one reads a success flag, the other treats only an API
    /// code of exactly 100 as success.
    /// </summary>
    private IEnumerator GetBricksBalance()
    {
        //First server
        if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
        {
            //Server Registration
            if (!PlayerInfo_Solravio.IsRegistered)
            {
                ServerManager_Solravio.Instance.Register();
                // WaitWhile polls _isRegistering each frame, so the balance request is not sent
                // until registration has finished.
                yield return new WaitWhile(()=> ServerManager_Solravio.Instance._isRegistering);
            }

            //Request Brick balance
            ServerManager_Solravio.Instance.GetBricksBalance();
            //Wait for response
            yield return new WaitWhile(()=> ServerManager_Solravio.Instance._isGettingBricksBalance);
            //Get brick balance success?
            _getBricksBalanceSuccess = ServerManager_Solravio.Instance._isGetBricksBalanceSuccess;
        }
        //Second server
        else if (DataManager.ServerDeveloper == ServerDeveloper.Talnerix)
        {
            //Server Registration
            if (!PlayerInfo_Talnerix.IsRegistered)
            {
                ServerManager_Talnerix.Instance.Register();
                yield return new WaitWhile(()=> ServerManager_Talnerix.Instance._isRegistering);
            }

            //Request Brick balance
            ServerManager_Talnerix.Instance.GetBricksBalance();
            //Wait for response
            yield return new WaitWhile(()=> ServerManager_Talnerix.Instance._isGettingBricksBalance);
            //Get brick balance success?
            _getBricksBalanceSuccess = ServerManager_Talnerix.Instance._getBricksBalanceApiCode == 100;
        }
        yield break;
    }

    /// <summary>
    /// Rolls one Random.value per card and picks the card by thresholds that depend on the pack
    /// level. Every card is appended to the saved list, and both lists are saved once after the
    /// loop.
    /// </summary>
    private void Pick()
    {
        // _cardAmount sets both the array size and the number of rolls, so a five-card pack makes
        // five independent rolls.
        Card[] _cardArray = new Card[(int)_SelectedCardPack._cardAmount];
        for(int i=0; i < (int)_SelectedCardPack._cardAmount; ++i)
        {
            float _randomValue = Random.value;
            if(_SelectedCardPack._cardLevel == CardLevel.Second)
            {
                // Level 3 pack: below 0.01 gives level 5 (1%), 0.01 up to 0.2 gives level 4 (19%),
                // and anything else gives level 3 (80%). For example, a roll of 0.15 yields level
                // 3 + 1 = 4.
                if(_randomValue < 0.01f)
                {
                    //Level 5 Card
                    _cardArray[i] = CardTools.NewCard((int)(_SelectedCardPack._cardLevel) + 2);
                }
                else if(_randomValue < 0.2f)
                {
                    //Level 4 Card
                    _cardArray[i] = CardTools.NewCard((int)(_SelectedCardPack._cardLevel) + 1);
                }
                else
                {
                    //Level 3 Card
                    _cardArray[i] = CardTools.NewCard((int)(_SelectedCardPack._cardLevel));
                }
            }
            else if(_SelectedCardPack._cardLevel == CardLevel.First)
            {
                // Level 2 pack: below 0.03 gives a super skill card (3%), 0.03 to 0.04 gives level
                // 4 (1%), 0.04 to 0.33 gives level 3 (29%), and the rest gives level 2 (67%). For
                // example, 0.035 yields 2 + 2 = 4.
                if(_randomValue < 0.03f)
                {
                    //Super Card
                    _cardArray[i] = CardTools.SuperSkillCard();
                }
                else if(_randomValue < 0.04f)
                {
                    _cardArray[i] = CardTools.NewCard((int)(_SelectedCardPack._cardLevel) + 2);
                }
                else if(_randomValue < 0.33f)
                {
                    _cardArray[i] = CardTools.NewCard((int)(_SelectedCardPack._cardLevel) + 1);
                }
                else
                {
                    _cardArray[i] = CardTools.NewCard((int)(_SelectedCardPack._cardLevel));
                }
            }
            else
            {
                //Upgraded Card
                if(_randomValue < 0.12f)
                {
                    // Any other pack level, including Normal: a roll below 0.12 gives one level
                    // higher (12%), otherwise the pack's own level (88%). Both calls here pass
                    // false as a second argument, unlike the branches above.
                    _cardArray[i] = CardTools.NewCard((int)(_SelectedCardPack._cardLevel) + 1, false);
                }
                //Normal Card
                else
                {
                    _cardArray[i] = CardTools.NewCard((int)(_SelectedCardPack._cardLevel),false);
                }
            }

            // Each card is added as soon as it is rolled; nothing is written to storage until the
            // loop ends.
            DataManager.SavedCardList.Add(_cardArray[i]);
        }

        //Save Card List
        DataManager.SaveCardList(this.name);
        DataManager.SaveSecCardList();

        //Instantiate Effect if not exist
        if (_CardEffect == null)
        {
            // The first pick in this scene creates the effect on effect_Panel. Later picks,
            // including repicks, reuse it through Retry with the new array.
            _CardEffect = OtherNGUI.CardEffet(GameObject.Find("effect_Panel"), _cardArray);
        }
        //Retry card pack
        else
        {
            _CardEffect._CardArray = _cardArray;
            _CardEffect.Retry();
        }
        //Achievement
        AchievementsCount(_cardArray, (int)_SelectedCardPack._cardAmount, (int)_SelectedCardPack._cardLevel);
    }

    /// <summary>
    /// Tutorial pick: deducts the pack's coin price directly and gives exactly one card from
    /// CardTools.NewFixedCard(1, 1). It then saves, shows the effect and counts the card as a
    /// single normal pack.
    /// </summary>
    public void PickConfirmedForTutorial()
    {
        MarketManager.ChangeCoin(this.name, -(int)(_SelectedCardPack._currencyAmount));
        Card[] _cardArray = new Card[1];
        _cardArray[0] = CardTools.NewFixedCard(1, 1);

        DataManager.SavedCardList.Add(_cardArray[0]);

        //Save Card List
        DataManager.SaveCardList(this.name);
        DataManager.SaveSecCardList();

        //Instantiate Effect if not exist
        if (_CardEffect == null)
        {
            _CardEffect = OtherNGUI.CardEffet(GameObject.Find("effect_Panel"), _cardArray);
        }
        //Retry card pack
        else
        {
            _CardEffect._CardArray = _cardArray;
            _CardEffect.Retry();
        }
        AchievementsCount(_cardArray, CardPackCardAmount.Single, CardLevel.Normal);
    }

    public void BackButton()
    {
        _SceneLoad.LoadWithBlack(SceneNum.MainMenu);
    }

    /// <summary>
    /// Adds to PlayerPref counters. Each card counts once by its "level" entry (1 to 5, or 9 for
    /// SuperCardCnt; other levels count nowhere), then the pack counts once by type. Only normal
    /// and rare packs of one or five cards have pack counters. For example, a five-card rare pack
    /// adds five card counts plus one to 2x5CardPackCnt, while a level 3 pack adds only card
    /// counts.
    /// </summary>
    private void AchievementsCount(Card[] cardArray, int cardAmount, int cardLevel)
    {
        foreach(Card card in cardArray)
        {
            if(card._cardInfoDictionary["level"] == 1)
            {
                PlayerPref.AddInt("Lvl1CardCnt");
            }
            else if(card._cardInfoDictionary["level"] == 2)
            {
                PlayerPref.AddInt("Lvl2CardCnt");
            }
            else if(card._cardInfoDictionary["level"] == 3)
            {
                PlayerPref.AddInt("Lvl3CardCnt");
            }
            else if(card._cardInfoDictionary["level"] == 4)
            {
                PlayerPref.AddInt("Lvl4CardCnt");
            }
            else if(card._cardInfoDictionary["level"] == 5)
            {
                PlayerPref.AddInt("Lvl5CardCnt");
            }
            else if(card._cardInfoDictionary["level"] == 9)
            {
                PlayerPref.AddInt("SuperCardCnt");
            }
        }
        if (cardLevel == CardLevel.Normal && cardAmount == CardPackCardAmount.Single)
        {
            PlayerPref.AddInt("1x1CardPackCnt");
        }
        else if (cardLevel == CardLevel.Normal && cardAmount == 5)
        {
            PlayerPref.AddInt("1x5CardPackCnt");
        }
        else if (cardLevel == CardLevel.Rare && cardAmount == CardPackCardAmount.Single)
        {
            PlayerPref.AddInt("2x1CardPackCnt");
        }
        else if (cardLevel == CardLevel.Rare && cardAmount == 5)
        {
            PlayerPref.AddInt("2x5CardPackCnt");
        }
    }
    //신규 유저 튜토리얼
    //Tutorial for new user
    private IEnumerator TutorialStart()
    {
        // Shows the story text popup. It waits one frame, then waits until the popup reports
        // itself inactive, and only then opens the tutorial popup.
        NGUIPopUp_StoryText _StoryText = GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
        _StoryText.SetText(40830);

        // Waits a single frame before the WaitWhile polling starts.
        yield return 0;
        yield return new WaitWhile(()=> _StoryText._isActive);

        OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
        yield break;
    }
}
