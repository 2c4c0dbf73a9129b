/*
 * Merge start button. Each frame it copies the merge panel's cost into the cost label, but only
 * when the cost has changed. Press and release swap the sprite and shift both labels for a pressed
 * look. A click asks MergeManager to merge and, on first play, opens the tutorial popup.
 */
using UnityEngine;

public class NGUIMerge_MergeButton : MonoBehaviour
{
    private int _mergeCost;

    private UISprite _Sprite;
    private UILabel _Label;
    private UILabel _CostLabel;

    private Vector2 _LabelOn = new Vector2(0, 24);
    private Vector2 _LabelOff = new Vector2(0, 30);
    private Vector2 _CostLabelOn = new Vector2(18, -44);
    private Vector2 _CostLabelOff = new Vector2(18, -38);

    private void Awake()
    {
        _Sprite = transform.Find("merge_Sprite").GetComponent<UISprite>();
        _Label = transform.Find("merge_Label").GetComponent<UILabel>();
        _CostLabel = transform.Find("cost_Label").GetComponent<UILabel>();
    }

    private void Update()
    {
        // The cached value starts at 0, so a cost that is 0 from the start never rewrites the
        // label text.
        if (_mergeCost != MergeManager.Instance._MergePanel._mergeCost)
        {
            _mergeCost = MergeManager.Instance._MergePanel._mergeCost;
            _CostLabel.text = _mergeCost.ToString();
        }
    }

    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            // The sound plays only when both father and mother are selected, but the pressed look
            // always shows.
            if (MergeManager.Instance._SelectPanel._Father != null
                && MergeManager.Instance._SelectPanel._Mother != null)
            {
                AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
            }

            _Sprite.spriteName = "merge_startMergeBtn_on";
            _Label.transform.localPosition = _LabelOn;
            _CostLabel.transform.localPosition = _CostLabelOn;
        }
        else
        {
            _Sprite.spriteName = "merge_startMergeBtn_off";
            _Label.transform.localPosition = _LabelOff;
            _CostLabel.transform.localPosition = _CostLabelOff;
        }
    }

    public void OnClick()
    {
        // MergeButton is called on every click, whatever the selection; any check is left to
        // MergeManager.
        MergeManager.Instance.MergeButton();

        if (TitleManager._firstPlay)
        {
            Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
        }
    }
}
