/*
 * Shows the classic score at the top left and counts it up toward ClassicManager's score instead
 * of jumping to it.
 */
using UnityEngine;
using Lib;

public class NGUIClassic_Score : MonoBehaviour
{
    //< Private field
    private int _score;
    private int _speed;

    private UILabel _Label;

    private string _scoreText;

    //< Awake, Start
    private void Awake()
    {
        _Label = GetComponent<UILabel>();
    }
    private void Start()
    {
        _scoreText = Util.Other.FindText(DataManager.TextNodeList, "NO", 40123, OptionManager.Language);
        Vector2 _Pos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(new Vector2(0f, 1f));
        _Pos = transform.parent.InverseTransformPoint(_Pos);
        _Pos.x = -600f;
        _Pos.y -= 50f;
        transform.localPosition = _Pos;
        _Label.text = (_scoreText + ": " + _score);
    }
    private void FixedUpdate()
    {
        if (_score < ClassicManager.Instance._score)
        {
            // Each fixed step closes a tenth of the gap, at least 1 and at most 100: a gap of 500
            // gives 50, a gap of 3 gives 1, a gap of 2000 gives 100.
            _speed = Mathf.RoundToInt((ClassicManager.Instance._score - _score) * 0.1f);
            _speed = Mathf.Clamp(_speed, 1, 100);
            _score += _speed;
            _Label.text = (_scoreText + ": " + _score);
        }
        else if (_score > ClassicManager.Instance._score)
        {
            _score = ClassicManager.Instance._score;
            _Label.text = (_scoreText + ": " + _score);
        }
    }
}
