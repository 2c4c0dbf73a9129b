/*
 * Moves a highlight frame over the next parent slot the player should fill on the merge screen.
 * SetInfoArea waits one frame and then reads the tutorial and merge-manager state. It shows the
 * frame over the father slot if that slot is empty, otherwise over the mother slot if that one is
 * empty, and otherwise hides it.
 */
using UnityEngine;
using System.Collections;

public class NGUIMerge_InfoArea : MonoBehaviour
{
    private UIWidget _Widget;
    private UISprite _Sprite;
    private TweenAlpha _TweenAlpha;
    private TweenScale _TweenScale;

    /// <summary>
    /// Indices 0 and 1 are the father and mother slot positions used below.
    /// </summary>
    private Vector2[] _PosArray = { new Vector2(-103f, 110f), new Vector2(83f, 110f), new Vector2(395f, 180f), new Vector2(395f, 95f), new Vector2(395f, 10f) };

    private void Awake()
    {
        _Widget = GetComponent<UIWidget>();
        _Sprite = transform.Find("infoIndicator_Sprite").GetComponent<UISprite>();
        _TweenAlpha = _Sprite.GetComponent<TweenAlpha>();
        _TweenScale = _Sprite.GetComponent<TweenScale>();
    }

    private void ShowInfoArea(Vector2 _Position, int widgetWidth, int widgetHeight)
    {
        _TweenAlpha.Play(true);
        _TweenScale.Play(true);

        _Widget.alpha = 1f;
        transform.localPosition = _Position;
        _Widget.width = widgetWidth;
        _Widget.height = widgetHeight;

        _Sprite.width = widgetWidth;
        _Sprite.height = widgetHeight;
    }

    private void HideInfoArea()
    {
        // Hiding disables the indicator tweens mid-play; ShowInfoArea restarts them with
        // Play(true).
        _TweenAlpha.enabled = false;
        _TweenScale.enabled = false;

        _Widget.alpha = 0f;
        transform.localPosition = Vector2.zero;
        _Widget.width = 0;
        _Widget.height = 0;

        _Sprite.width = 0;
        _Sprite.height = 0;
    }

    public void SetInfoArea()
    {
        StartCoroutine(SetInfoAreaSequence());
    }

    private IEnumerator SetInfoAreaSequence()
    {
        // The branches read panel state one frame after the call, not in the frame SetInfoArea was
        // called.
        yield return 0;
        // The frame is also hidden when the tutorial is past step 13 on first play, when the card
        // panel is empty, or when the merge chance is 100. The int cast truncates, so 99.9 still
        // shows the frame.
        if (TitleManager._firstPlay == true && NGUIPopUp_Tutorial.StepIndex > 13)
        { HideInfoArea(); }
        else
        {
            if (MergeManager.Instance._CardPanel.IsEmpty)
            { HideInfoArea(); }
            else
            {
                if ((int)MergeManager.Instance._MergePanel._mergePercent == 100)
                { HideInfoArea(); }
                else
                {
                    if (MergeManager.Instance._SelectPanel._Father == null)
                    { ShowInfoArea(_PosArray[0], 190, 263); }
                    else
                    {
                        if (MergeManager.Instance._SelectPanel._Mother == null)
                        { ShowInfoArea(_PosArray[1], 190, 263); }
                        else
                        { HideInfoArea(); }
                    }
                }
            }
        }
    }
}
