/*
 * Builds NGUI widgets, pop-ups and effects from prefabs stored at Resources paths under
 * Prefabs/NGUI. Each method loads its prefab, places a new instance under parent with
 * NGUITools.AddChild and fetches the prefab's controlling component. It then applies any fields or
 * setup calls its arguments need and returns that component. Nothing is cached, so every call
 * loads and instantiates again. Two of the methods also nest a second prefab inside the pop-up
 * they create.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Util {
	public static class OtherNGUI {
        /// <summary> NGUI LoadingBar 호출 </summary>
        public static NGUILoad_LoadingWidget LoadingBar(GameObject parent) {
            // GetComponent returns null when the prefab root lacks the component, so callers
            // receive null rather than an exception in that case.
            GameObject widgetObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/widget_Loading") as GameObject);
            return widgetObject.GetComponent<NGUILoad_LoadingWidget>();
        }

        /// <summary> NGUI SceneLoad 호출 </summary>
        public static NGUILoad_SceneLoad SceneLoad(GameObject parent) {
            GameObject widgetObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/widget_SceneLoad") as GameObject);
            return widgetObject.GetComponent<NGUILoad_SceneLoad>();
        }

        /// <summary> NGUI StatusBar 호출 </summary>
        public static NGUIStatus_StatusBar StatusBar(GameObject parent, bool isFadeIn) {
            GameObject widgetObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/widget_StatusBar") as GameObject);
            NGUIStatus_StatusBar wStatus = widgetObject.GetComponent<NGUIStatus_StatusBar>();
            // FadeIn runs before the bar is returned, with isFadeIn passed straight through.
            wStatus.FadeIn(isFadeIn);

            return wStatus;
        }

        /// <summary> NGUI TutorialPopUp 호출 </summary>
        public static NGUIPopUp_Tutorial TutorialPopUp(GameObject parent) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_Tutorial") as GameObject);
            return popUpObject.GetComponent<NGUIPopUp_Tutorial>();
        }

        /// <summary> NGUI LeaderboardPopUp 호출 </summary>
        public static NGUIPopUp_Leaderboard Leaderboard(GameObject parent) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_Leaderboard") as GameObject);
            return popUpObject.GetComponent<NGUIPopUp_Leaderboard>();
        }

        /// <summary> NGUI RewardListPopUp 호출 </summary>
        public static NGUIPopUp_RewardList RewardList(GameObject parent) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_RewardList") as GameObject);
            return popUpObject.GetComponent<NGUIPopUp_RewardList>();
        }

        /// <summary> NGUI InfoPopUp 호출 </summary>
        public static NGUIPopUp_Info InfoPopUp(GameObject parent, int textNo, EventDelegate ed_Event) {
            // The three InfoPopUp overloads share the popUp_Info prefab and take either a text
            // number or a literal string. The two overloads without a delegate parameter pass null
            // to SetPopUp.
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_Info") as GameObject);
            NGUIPopUp_Info pInfo = popUpObject.GetComponent<NGUIPopUp_Info>();
            pInfo.SetPopUp(textNo, ed_Event);

            return pInfo;
        }
        public static NGUIPopUp_Info InfoPopUp(GameObject parent, int textNo) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_Info") as GameObject);
            NGUIPopUp_Info pInfo = popUpObject.GetComponent<NGUIPopUp_Info>();
            pInfo.SetPopUp(textNo, null);

            return pInfo;
        }
        public static NGUIPopUp_Info InfoPopUp(GameObject parent, string text) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_Info") as GameObject);
            NGUIPopUp_Info pInfo = popUpObject.GetComponent<NGUIPopUp_Info>();
            pInfo.SetPopUp(text, null);

            return pInfo;
        }
        /// <summary>
        /// Uses the same popUp_Info prefab as InfoPopUp and differs only in calling SetBigPopUp,
        /// with a null delegate.
        /// </summary>
        public static NGUIPopUp_Info BigInfoPopUp(GameObject parent, int textNo) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_Info") as GameObject);
            NGUIPopUp_Info pInfo = popUpObject.GetComponent<NGUIPopUp_Info>();
            pInfo.SetBigPopUp(textNo, null);

            return pInfo;
        }

        /// <summary> NGUI Reward 호출 </summary>
        public static NGUI_Reward Reward(GameObject parent) {
            GameObject rewardObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/container_reward") as GameObject);
            return rewardObject.GetComponent<NGUI_Reward>();
        }

        /// <summary> NGUI RewardInfoPopUp 호출 </summary>
        public static NGUIPopUp_RewardInfo RewardInfoPopUp(GameObject parent, int textNo, int rewardType, int rewardAmount, bool isGive) {
            // Every RewardInfoPopUp overload follows the same order: instantiate, fill the body,
            // then set the title. Overloads without titleNo always use title 50040.
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_RewardInfo") as GameObject);
            NGUIPopUp_RewardInfo pRewardInfo = popUpObject.GetComponent<NGUIPopUp_RewardInfo>();
            // isGive selects SetRewardGive; otherwise SetRewardInfo fills the same pop-up.
            if (isGive) pRewardInfo.SetRewardGive(textNo, rewardType, rewardAmount);
            else pRewardInfo.SetRewardInfo(textNo, rewardType, rewardAmount);
            pRewardInfo.SetTitle(50040);

            return pRewardInfo;
        }
        public static NGUIPopUp_RewardInfo RewardInfoPopUp(GameObject parent, int titleNo, int textNo, int rewardType, int rewardAmount, bool isGive) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_RewardInfo") as GameObject);
            NGUIPopUp_RewardInfo pRewardInfo = popUpObject.GetComponent<NGUIPopUp_RewardInfo>();
            if (isGive) pRewardInfo.SetRewardGive(textNo, rewardType, rewardAmount);
            else pRewardInfo.SetRewardInfo(textNo, rewardType, rewardAmount);
            pRewardInfo.SetTitle(titleNo);

            return pRewardInfo;
        }
        /// <summary>
        /// Same flow as the first overload, but with a literal body text instead of a text number.
        /// </summary>
        public static NGUIPopUp_RewardInfo RewardInfoPopUp(GameObject parent, string text, int rewardType, int rewardAmount, bool isGive) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_RewardInfo") as GameObject);
            NGUIPopUp_RewardInfo pRewardInfo = popUpObject.GetComponent<NGUIPopUp_RewardInfo>();
            if (isGive) pRewardInfo.SetRewardGive(text, rewardType, rewardAmount);
            else pRewardInfo.SetRewardInfo(text, rewardType, rewardAmount);
            pRewardInfo.SetTitle(50040);

            return pRewardInfo;
        }
        /// <summary>
        /// Takes several rewards as a Dictionary&lt;int, int&gt; in place of a single rewardType
        /// and rewardAmount pair.
        /// </summary>
        public static NGUIPopUp_RewardInfo RewardInfoPopUp(GameObject parent, int textNo, Dictionary<int, int> rewardDictionary, bool isGive) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_RewardInfo") as GameObject);
            NGUIPopUp_RewardInfo pRewardInfo = popUpObject.GetComponent<NGUIPopUp_RewardInfo>();
            if (isGive) pRewardInfo.SetRewardGive(textNo, rewardDictionary);
            else pRewardInfo.SetRewardInfo(textNo, rewardDictionary);
            pRewardInfo.SetTitle(50040);

            return pRewardInfo;
        }
        /// <summary>
        /// This is the only overload that combines a caller-chosen title with a literal body and a
        /// reward dictionary.
        /// </summary>
        public static NGUIPopUp_RewardInfo RewardInfoPopUp(GameObject parent, int titleNo, string text, Dictionary<int, int> rewardDictionary, bool isGive) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_RewardInfo") as GameObject);
            NGUIPopUp_RewardInfo pRewardInfo = popUpObject.GetComponent<NGUIPopUp_RewardInfo>();
            if (isGive) pRewardInfo.SetRewardGive(text, rewardDictionary);
            else pRewardInfo.SetRewardInfo(text, rewardDictionary);
            pRewardInfo.SetTitle(titleNo);

            return pRewardInfo;
        }

        /// <summary> NGUI SkillDescriptionPopUp 호출 </summary>
        public static NGUIPopUp_SkillDescription SkillDescription(GameObject parent) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_SkillDescription") as GameObject);
            return popUpObject.GetComponent<NGUIPopUp_SkillDescription>();
        }

        /// <summary> NGUI DescriptionPopUp 호출 </summary>
        public static NGUIPopUp_Description Description(GameObject parent, bool isAutoDestruct) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_Description") as GameObject);
            NGUIPopUp_Description pDescription = popUpObject.GetComponent<NGUIPopUp_Description>();
            // _isAutoDestruct is set before the pop-up reaches the caller, so the caller never
            // holds it with the prefab's default value.
            pDescription._isAutoDestruct = isAutoDestruct;

            return pDescription;
        }

        /// <summary> NGUI CardInfoPopUp 호출 </summary>
        public static NGUIPopUp_CardInfo CardInfoPopUp(GameObject parent, Card card) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_CardInfo") as GameObject);
            NGUIPopUp_CardInfo pCardInfo = popUpObject.GetComponent<NGUIPopUp_CardInfo>();
            pCardInfo._Card = card;

            return pCardInfo;
        }

        /// <summary> NGUI SelectCard 호출 </summary>
        public static NGUI_Card SelectCard(GameObject parent, Card card) {
            // container_Card is shared with MergeCard. This variant is scaled to 0.6 and gets
            // NGUISelect_Card at runtime, while MergeCard adds NGUIMerge_Card to the same prefab
            // instead. UIDragScrollView passes drags on the card to the enclosing NGUI scroll
            // view.
            GameObject cardObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/container_Card") as GameObject);
            cardObject.transform.localScale = new Vector2(0.6f, 0.6f);
            cardObject.AddComponent<NGUISelect_Card>();
            cardObject.AddComponent<UIDragScrollView>();

            NGUI_Card wCard = cardObject.GetComponent<NGUI_Card>();
            // The card is assigned through the Card property only after both components have been
            // added.
            wCard.Card = card;

            return wCard;
        }



        #region CardPack
        /// <summary> NGUI Card PopUp 호출 </summary>
        public static NGUICard_PopUp_CardPack CardPackPopUp(GameObject parent, NGUICard_CardPack cardPackButton) {
            // The pop-up is created first, and a second container_CardPack is then nested inside
            // it at (0, 70) with a scale of 0.8.
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_CardPack") as GameObject);
            NGUICard_PopUp_CardPack pCardPack = popUpObject.GetComponent<NGUICard_PopUp_CardPack>();

            GameObject cardObject = NGUITools.AddChild(popUpObject, Resources.Load("Prefabs/NGUI/container_CardPack") as GameObject);
            cardObject.transform.localPosition = new Vector2(0, 70);
            cardObject.transform.localScale = new Vector2(0.8f, 0.8f);

            NGUICard_CardPack cCardPack = cardObject.GetComponent<NGUICard_CardPack>();
            // Each pack field is copied from cardPackButton.
            cCardPack._currencyType = cardPackButton._currencyType;
            cCardPack._currencyAmount = cardPackButton._currencyAmount;
            cCardPack._cardLevel = cardPackButton._cardLevel;
            cCardPack._cardAmount = cardPackButton._cardAmount;
            cCardPack._packNo = cardPackButton._packNo;
            cCardPack._descriptionNo = cardPackButton._descriptionNo;
            // The copy gets _isActive set to false while the source keeps its own value. The
            // method returns the pop-up's component, not the copy.
            cCardPack._isActive = false;

            return pCardPack;
        }

        /// <summary> NGUI CardEffect 호출 </summary>
        public static NGUICard_Effect CardEffet(GameObject parent, Card[] cardArray) {
            // An array of length 1 uses the single-pack effect prefab; every other length,
            // including 0, uses the multiple-pack prefab. Both prefabs carry NGUICard_Effect, and
            // the array reference is shared with the caller, not copied.
            if(cardArray.Length == 1) {
                GameObject effectObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/effect_SingleCardPack") as GameObject);
                NGUICard_Effect eCardPack = effectObject.GetComponent<NGUICard_Effect>();
                eCardPack._CardArray = cardArray;

                return eCardPack;
            }

            GameObject effectObject_ = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/effect_MultipleCardPack") as GameObject);
            NGUICard_Effect eCardPack_ = effectObject_.GetComponent<NGUICard_Effect>();
            eCardPack_._CardArray = cardArray;

            return eCardPack_;
        }

        /// <summary> NGUI Card 호출 </summary>
        public static NGUI_Card MergeCard(GameObject parent, Card card) {
            // Same construction as SelectCard except that NGUIMerge_Card is added in place of
            // NGUISelect_Card.
            GameObject cardObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/container_Card") as GameObject);
            cardObject.transform.localScale = new Vector2(0.6f, 0.6f);
            cardObject.AddComponent<NGUIMerge_Card>();
            cardObject.AddComponent<UIDragScrollView>();

            NGUI_Card wCard = cardObject.GetComponent<NGUI_Card>();
            wCard.Card = card;

            return wCard;
        }

        public static NGUIMerge_Effect MergeResult(GameObject parent, Card[] cardArray, Card resultCard) {
            GameObject effectObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/effect_MergeCard") as GameObject);
            NGUIMerge_Effect eMergeCard = effectObject.GetComponent<NGUIMerge_Effect>();
            // Both the input cards and the result card are handed to the merge effect before it is
            // returned.
            eMergeCard._CardArray = cardArray;
            eMergeCard._ResultCard = resultCard;

            return eMergeCard;
        }
        #endregion



        /// <summary> NGUIStore_ProductPack 호출 </summary>
        public static NGUIStore_ProductPack Product(GameObject parent, int index, string productID, int textNo, int productType, int productAmount, int currencyType, float currencyAmount) {
            // Both Product overloads fill a container_ProductPack and set _isActive to true. This
            // one sets _productExtraAmount to 0, while the other takes it as a parameter.
            GameObject productObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/container_ProductPack") as GameObject);
            NGUIStore_ProductPack wProductPack = productObject.GetComponent<NGUIStore_ProductPack>();
            wProductPack._index = index;
            wProductPack._textNo = textNo;
            wProductPack._productType = productType;
            wProductPack._productAmount = productAmount;
            wProductPack._productExtraAmount = 0;
            wProductPack._currencyType = currencyType;
            wProductPack._currencyAmount = currencyAmount;
            wProductPack._productID = productID;
            wProductPack._isActive = true;

            return wProductPack;
        }
        public static NGUIStore_ProductPack Product(GameObject parent, int index, string productID, int textNo, int productType, int productAmount, int productExtraAmount, int currencyType, float currencyAmount) {
            GameObject productObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/container_ProductPack") as GameObject);
            NGUIStore_ProductPack wProductPack = productObject.GetComponent<NGUIStore_ProductPack>();
            wProductPack._index = index;
            wProductPack._textNo = textNo;
            wProductPack._productType = productType;
            wProductPack._productAmount = productAmount;
            wProductPack._productExtraAmount = productExtraAmount;
            wProductPack._currencyType = currencyType;
            wProductPack._currencyAmount = currencyAmount;
            wProductPack._productID = productID;
            wProductPack._isActive = true;

            return wProductPack;
        }

        /// <summary> NGUIStore_PopUp_ProductPack 호출 </summary>
        public static NGUIStore_PopUp_ProductPack ProductPopUp(GameObject parent, NGUIStore_ProductPack product) {
            // Follows the same pattern as CardPackPopUp: a product copy is nested inside the
            // pop-up at (0, 55), and the pop-up component is returned.
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_ProductPack") as GameObject);
            NGUIStore_PopUp_ProductPack pProductPack = popUpObject.GetComponent<NGUIStore_PopUp_ProductPack>();

            GameObject productObject = NGUITools.AddChild(popUpObject, Resources.Load("Prefabs/NGUI/container_ProductPack") as GameObject);
            productObject.transform.localPosition = new Vector2(0, 55);

            NGUIStore_ProductPack cProductPack = productObject.GetComponent<NGUIStore_ProductPack>();
            // Every shown field except _index is copied from product.
            cProductPack._textNo = product._textNo;
            cProductPack._productType = product._productType;
            cProductPack._productAmount = product._productAmount;
            cProductPack._productExtraAmount = product._productExtraAmount;
            cProductPack._currencyType = product._currencyType;
            cProductPack._currencyAmount = product._currencyAmount;
            cProductPack._productID = product._productID;
            // The copy gets _isActive set to false, while Product sets it to true on the source.
            cProductPack._isActive = false;

            return pProductPack;
        }

        /// <summary> NGUIStore_MailBox 호출 </summary>
        public static NGUIStore_MailBox StoreMailBox(GameObject parent) {
            GameObject mailBoxObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/store_MailBox") as GameObject);
            return mailBoxObject.GetComponent<NGUIStore_MailBox>();
        }

        /// <summary> NGUI RequestBoxPopUp 호출 </summary>
        public static NGUIPopUp_RequestBox RequestBox(GameObject parent, int index) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_RequestBox") as GameObject);
            NGUIPopUp_RequestBox pRequestBox = popUpObject.GetComponent<NGUIPopUp_RequestBox>();
            // The index is stored on the pop-up before it is returned to the caller.
            pRequestBox._index = index;

            return pRequestBox;
        }

        /// <summary> NGUI CardCheck 호출 </summary>
        public static NGUIEffect_CardCheck CardCheckEffect(GameObject parent, List<Card> cardList, EventDelegate eventDelegate) {
            GameObject effectObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/effect_CardCheck") as GameObject);
            NGUIEffect_CardCheck eCardCheck = effectObject.GetComponent<NGUIEffect_CardCheck>();
            // SetCards runs before _Event is assigned, so the delegate is not yet set while
            // SetCards executes.
            eCardCheck.SetCards(cardList);
            eCardCheck._Event = eventDelegate;

            return eCardCheck;
        }

        /// <summary> NGUI DailyBonus 호출 </summary>
        public static NGUIPopUp_DailyBonus DailyBonusPopUp(GameObject parent) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_DailyBonus") as GameObject);
            // The pop-up is returned without any setup.
            return popUpObject.GetComponent<NGUIPopUp_DailyBonus>();
        }



        #region Keyboard
        /// <summary> NGUI KeyboardPopUp 호출 </summary>
        public static NGUIPopUp_Keyboard KeyboardPopUp(GameObject parent) {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_Keyboard") as GameObject);
            // Same as the daily bonus pop-up: instantiated and returned without setup.
            return popUpObject.GetComponent<NGUIPopUp_Keyboard>();
        }
        #endregion
    }
}
