/*
 * Shows a score label that counts up toward the invasion manager's score, one step per
 * FixedUpdate. When the real score drops below the shown value, the label snaps down to it at
 * once.
 */
using UnityEngine;

public class NGUIInvasion_Score : MonoBehaviour {
    int _score;
    int _speed;

    UILabel _Label;
    string _scoreText;
    void Awake()
    {
        this._Label = GetComponent<UILabel>();
    }
    void Start() {
        _scoreText = Util.Other.FindText(DataManager.TextNodeList, "NO", 40123, OptionManager.Language);

        var _StartPos = (Vector2)NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(new Vector2(0, 1));
        _StartPos = (Vector2)transform.parent.InverseTransformPoint(_StartPos);
        // x is a fixed local offset, while y is taken from the top edge of the layer 5 camera's
        // view.
        _StartPos.x = -600;
        _StartPos.y -= 50;
        transform.localPosition = _StartPos;
    }
    void FixedUpdate() {
        if (_score < (int)InvasionManager.Instance._score) {
            // The step is a tenth of the gap, clamped to between 1 and 100. For example, a gap of
            // 2500 gives 250, clamped to 100; a gap of 37 gives 4; a gap of 3 gives 0, raised to
            // 1.
            _speed = Mathf.RoundToInt(((int)InvasionManager.Instance._score - _score) * 0.1f);
            _speed = Mathf.Clamp(_speed, 1, 100);
            _score += _speed;

            _Label.text = _scoreText + ": " + _score.ToString();
        }
        else if (_score > (int)InvasionManager.Instance._score) {
            _score = (int)InvasionManager.Instance._score;

            _Label.text = _scoreText + ": " + _score.ToString();
        }
    }
}
