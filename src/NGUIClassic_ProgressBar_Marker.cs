/*
 * Moves the progress marker along the bar as the classic score rises through
 * ClassicManager._scoreProgressArray.
 */
using System.Collections;
using UnityEngine;
using Lib;

public class NGUIClassic_ProgressBar_Marker : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(ScoreTracker());
    }
    private IEnumerator ScoreTracker()
    {
        int _startScore = 0;
        int _endScore = ClassicManager._scoreProgressArray[0];
        float _yMinPos = 65f;
        float _yMaxPos = 40f;
        Vector2 _Pos = transform.localPosition;
        // Each threshold gets its own 25-unit band of y, starting at 65 to 40; with thresholds
        // 1000 and 3000, scores 0 to 1000 map 65 to 40 and 1000 to 3000 map 40 to 15. After the
        // last band nothing changes, so the loop runs out and the marker stops.
        for (int i = 1; i < ClassicManager._scoreProgressArray.Length + 1; ++i)
        {
            while (ClassicManager.Instance._score < _endScore)
            {
                float _percent = Util.Other.FindPercentOfValue(ClassicManager.Instance._score, _startScore, _endScore);
                _Pos.y = Util.Other.FindValueOfPercent(_percent, _yMinPos, _yMaxPos);
                // A lerp by deltaTime eases the marker toward the target instead of snapping it
                // there.
                transform.localPosition = Vector2.Lerp(transform.localPosition, _Pos, Time.deltaTime);
                yield return Coroutine.WaitPause;
            }
            _yMinPos -= 25f;
            _yMaxPos -= 25f;
            if (i < ClassicManager._scoreProgressArray.Length)
            {
                _startScore = ClassicManager._scoreProgressArray[i - 1];
                _endScore = ClassicManager._scoreProgressArray[i];
            }
            yield return Coroutine.WaitPause;
        }
    }
}
