/*
 * Draws a section progress bar from two stacked sprites that take turns: the finished section's
 * sprite stays full underneath while the other one fills on top. The FillAmount setter stores a
 * cumulative target, the given fraction plus the count of finished sections taken from
 * InvasionManager_Section.SectionNo. Update eases the shown value toward that target. Each time
 * the shown value passes the current section number, the sprites swap depth, the new top sprite is
 * cleared and recoloured, and the label advances. ShowBar fades the widget in at start and out
 * once the player is gone.
 */
using UnityEngine;
using System.Collections;

public class NGUIInvasion_SectionBar : MonoBehaviour {
    /// <summary>
    /// _fillAmount is the shown cumulative value and _trueFillAmount is its target. The integer
    /// part of each counts finished sections.
    /// </summary>
    float _fillAmount;
    float _trueFillAmount;
    bool _isSwitched;

    UISprite _BarSprite_00;
    UISprite _BarSprite_01;
    UILabel _SectionNo;
    int _sectionNo = 1;
    string[] _colorHexArray = { "#59BCD3","#A8CE4A", "#E8A246", "#BC3131", "#CC66CC" };
    /// <summary>
    /// The index of the colour for the next new bar. It starts at 1, so index 0 is used only after
    /// the index wraps around.
    /// </summary>
    int _colorIndex = 1;
    void Awake()
    {
        _BarSprite_00 = transform.Find("sectionBar00_Sprite").GetComponent<UISprite>();
        _BarSprite_01 = transform.Find("sectionBar01_Sprite").GetComponent<UISprite>();
        _SectionNo = transform.Find("sectionNo_Label").GetComponent<UILabel>();
    }
    void Start() {
        StartCoroutine(ShowBar());

        var _StartPos = (Vector2)NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(Vector2.one);
        _StartPos = (Vector2)transform.parent.InverseTransformPoint(_StartPos);
        _StartPos.x = -505;
        _StartPos.y -= 100;
        transform.localPosition = _StartPos;

        _SectionNo.text = _sectionNo.ToString();
    }
    void Update() {
        if (_fillAmount < _trueFillAmount) {
            // Lerp by deltaTime closes a share of the gap each frame, about one sixtieth at 60
            // frames per second. The value nears the target but does not land on it exactly.
            _fillAmount = Mathf.Lerp(_fillAmount, _trueFillAmount, Time.deltaTime);
            if (!_isSwitched) {
                // Subtracting finished sections gives the fill within the current section. For
                // example, 2.4 during section 3 gives 0.4.
                _BarSprite_01.fillAmount = _fillAmount - (_sectionNo - 1);
            }
            else {
                _BarSprite_00.fillAmount = _fillAmount - (_sectionNo - 1);
            }
            // At most one section boundary is handled per frame. If the target jumps several
            // sections ahead, the label catches up one section per frame.
            if (_fillAmount > _sectionNo) {
                NewBar();
                _sectionNo += 1;
                _SectionNo.text = _sectionNo.ToString();
            }
        }
    }
    
    public float FillAmount {
        get {
            return _trueFillAmount;
        }
        set {
            // The getter returns this cumulative target, not the value passed in. For example, 0.5
            // while SectionNo is 3 is stored as 2.5.
            _trueFillAmount = value + (InvasionManager_Section.SectionNo - 1);
        }
    }

    /// <summary>
    /// The sprite that was filling keeps its full fill at depth 2. The other sprite is emptied,
    /// given the next colour and raised to depth 3, so it fills on top.
    /// </summary>
    void NewBar() {
        if (!_isSwitched) {
            _isSwitched = !_isSwitched;
            _BarSprite_00.fillAmount = 0f;
            _BarSprite_00.color = HexToColor(_colorHexArray[_colorIndex]);
            _BarSprite_00.depth = 3;
            _BarSprite_01.depth = 2;
        }
        else {
            _isSwitched = !_isSwitched;
            _BarSprite_01.fillAmount = 0f;
            _BarSprite_01.color = HexToColor(_colorHexArray[_colorIndex]);
            _BarSprite_00.depth = 2;
            _BarSprite_01.depth = 3;
        }

        _colorIndex += 1;
        // Wraps back to the first colour after all five have been used.
        if (_colorIndex == _colorHexArray.Length) {
            _colorIndex = 0;
        }
    }
    IEnumerator ShowBar() {
        UIWidget _Widget = transform.GetComponent<UIWidget>();
        _Widget.alpha = 0f;
        while (_Widget.alpha < 1f) {
            _Widget.alpha += 4f * Time.deltaTime;
            yield return Coroutine.WaitPause;
        }
        _Widget.alpha = 1f;
        // The bar stays visible until the player object is gone, and only then fades out.
        yield return new WaitUntil(() => (GameManager.Instance._Player == null));
        while (_Widget.alpha > 0f) {
            _Widget.alpha -= 4f * Time.deltaTime;
            yield return Coroutine.WaitPause;
        }
        _Widget.alpha = 0f;
    }

    Color HexToColor(string hex) {
        Color _color;
        ColorUtility.TryParseHtmlString(hex, out _color);
        return _color;
    }
}
