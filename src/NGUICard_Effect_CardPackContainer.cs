/*
 * Animates one pack inside the card opening effect. Awake caches its tweens and sprites and finds
 * the NGUICard_Effect two parents up. Start colours the pack for the selected pack's level and
 * hides the card face. PackEffect plays the pack tweens, and when the card back tween finishes,
 * ShowResult flashes a blurred card, destroys the back, shows the assigned _Card and fades the
 * flash away. The parent effect sets _Card and the first, last and single flags before these run.
 * Only the first container plays the reveal sound, and only the last reveals the effect's buttons
 * and description.
 */
using System.Collections;
using UnityEngine;

public class NGUICard_Effect_CardPackContainer : MonoBehaviour
{
    public Card _Card;
    public bool _isSingle;
    public bool _isLast;
    public bool _isFirst;

    private TweenPosition _CardPackTweenPos;
    private TweenRotation _CardPackHeadTweenRot;

    private TweenPosition _CardBackTweenPos;
    private UISprite _CardBlurredSprite;
    private NGUICard_Effect_CardWidget _CardWidget;

    private NGUICard_Effect _Effect;

    private void Awake()
    {
        _CardPackTweenPos = transform.Find("cardPack_Container").GetComponent<TweenPosition>();
        _CardPackHeadTweenRot = transform.Find("cardPack_Container/cardPackHead_Sprite").GetComponent<TweenRotation>();
        _CardBackTweenPos = transform.Find("cardBack_Sprite").GetComponent<TweenPosition>();
        _CardBlurredSprite = transform.Find("cardBlurred_Sprite").GetComponent<UISprite>();
        _CardWidget = transform.Find("card_Widget").GetComponent<NGUICard_Effect_CardWidget>();

        // Expects this container to sit under cardPacks_Button, which sits under the effect
        // object.
        _Effect = transform.parent.parent.GetComponent<NGUICard_Effect>();
    }

    private void Start()
    {
        SetPackColor();

        _CardBlurredSprite.alpha = 0f;

        _CardWidget.HideCard();
    }

    #region # 카드팩 색 설정 #
    public void SetPackColor()
    {
        // Normal, Rare and Super each have their own head and body sprites; any other level keeps
        // the existing sprites.
        if ((int)CardManager.Instance._SelectedCardPack._cardLevel == CardManager.CardLevel.Normal)
        {
            transform.Find("cardPack_Container/cardPackHead_Sprite").GetComponent<UISprite>().spriteName = "card_normalPack_up";
            transform.Find("cardPack_Container/cardPackBody_Sprite").GetComponent<UISprite>().spriteName = "card_normalPack_down";
        }
        else if ((int)CardManager.Instance._SelectedCardPack._cardLevel == CardManager.CardLevel.Rare)
        {
            transform.Find("cardPack_Container/cardPackHead_Sprite").GetComponent<UISprite>().spriteName = "card_deluxePack_up";
            transform.Find("cardPack_Container/cardPackBody_Sprite").GetComponent<UISprite>().spriteName = "card_deluxePack_down";
        }
        else if ((int)CardManager.Instance._SelectedCardPack._cardLevel == CardManager.CardLevel.Super)
        {
            transform.Find("cardPack_Container/cardPackHead_Sprite").GetComponent<UISprite>().spriteName = "draw_rap_3_head";
            transform.Find("cardPack_Container/cardPackBody_Sprite").GetComponent<UISprite>().spriteName = "draw_rap_3_body";
        }
    }
    #endregion

    #region # 카드 이펙트 #
    public void PackEffect()
    {
        // Set replaces any earlier callback, so the finished tween triggers ShowResult only once.
        EventDelegate.Set(_CardBackTweenPos.onFinished, ShowResult);

        _CardBackTweenPos.PlayForward();

        _CardPackTweenPos.PlayForward();
        _CardPackHeadTweenRot.PlayForward();

        // The opening sound is delayed by 0.8 seconds to line up with the tweens.
        Invoke("PlayClip", 0.8f);
    }

    private void PlayClip()
    {
        AudioManager.Instance.PlayClip((int)AudioManager.AudioName.CardPackOpen_Clip, Lib.Aud._cardWrapOff);
    }
    #endregion

    #region # 카드 결과 #
    public void ShowResult()
    {
        StartCoroutine(ShowResultSequence());
    }
    private IEnumerator ShowResultSequence()
    {
        yield return Coroutine.QuarterSecond;

        // The scale starts at 1 and keeps growing through both loops. Each loop runs about 0.2
        // seconds at 5 alpha per second and adds about 0.04 to the scale, ending near 1.08.
        Vector2 v2_Size = Vector2.one;

        #region # 뒷카드 모습 변경 #
        while (_CardBlurredSprite.alpha < 1f)
        {
            _CardBlurredSprite.alpha += 5f * Time.deltaTime;
            v2_Size.x += 0.2f * Time.deltaTime;
            v2_Size.y += 0.2f * Time.deltaTime;
            _CardBlurredSprite.transform.localScale = v2_Size;

            yield return 0;
        }

        yield return Coroutine.HalfSecond;
        #endregion

        #region # 뒷면 카드 없애기 #
        // On a retry the back has already been destroyed, so this check skips it.
        if (_CardBackTweenPos)
        {
            Destroy(_CardBackTweenPos.gameObject);
        }

        #endregion

        #region # 카드 앞면 보여주기 #
        // Only the first container plays a reveal clip: the one-card clip if it is the only pack,
        // otherwise the five-card clip.
        if (_isFirst)
        {
            if (_isSingle)
            {
                AudioManager.Instance.PlayClip((int)AudioManager.AudioName.CardOpen_1_Clip, Lib.Aud._cardGet);
            }
            else
            {
                AudioManager.Instance.PlayClip((int)AudioManager.AudioName.CardOpen_5_Clip, Lib.Aud._cardsGet);
            }
        }

        _CardWidget.ShowFront(_Card);
        #endregion

        #region # 뒷면 되돌리기 #
        while (_CardBlurredSprite.alpha > 0f)
        {
            _CardBlurredSprite.alpha -= 5f * Time.deltaTime;
            v2_Size.x += 0.2f * Time.deltaTime;
            v2_Size.y += 0.2f * Time.deltaTime;
            _CardBlurredSprite.transform.localScale = v2_Size;

            yield return 0;
        }
        // Snapped to 0 because the last step can overshoot below zero.
        _CardBlurredSprite.alpha = 0f;
        #endregion

        // The last container hands control back to the effect, which shows the buttons and, for a
        // single card, its description.
        if (_isLast)
        {
            _Effect.FadeButtons(true);
            _Effect.Description(_Card);
        }
    }
    #endregion
}
