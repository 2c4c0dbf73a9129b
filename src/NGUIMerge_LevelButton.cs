/*
 * Level filter button. Every frame it compares its _level with the card panel's wanted level, so
 * it follows a change made anywhere, and shows the on or off sprite and label offset. A click asks
 * MergeManager to make its level the wanted one.
 */
using UnityEngine;

public class NGUIMerge_LevelButton : MonoBehaviour
{
    public int _level;

    private UISprite _Sprite;
    private UILabel _Label;

    private Vector2 _LabelOnPos = new Vector2(0f, -3f);
    private Vector2 _LabelOffPos = new Vector2(0f, 2f);

    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
        _Label = GetComponentInChildren<UILabel>();
    }

    private void Update()
    {
        if (_level == MergeManager.Instance._CardPanel._wantedCardLevel)
        {
            _Sprite.spriteName = "common_cardLvlBtn_on";
            _Label.transform.localPosition = _LabelOnPos;
        }
        else
        {
            _Sprite.spriteName = "common_cardLvlBtn_off";
            _Label.transform.localPosition = _LabelOffPos;
        }
    }

    private void OnClick()
    {
        MergeManager.Instance.WantedCardLevelButton(_level);
    }
}
