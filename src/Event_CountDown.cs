/*
 * Shows a numeric countdown on a TextMesh that fades in and out. FadeIn starts the countdown and
 * ramps alpha from 0 to 1. FadeOut clears the shared _isActive flag and ramps alpha back to 0.
 * Clearing the flag halts a running fade-in and makes any later FadeIn or FadeOut do nothing.
 * Fades pause while GameManager._isPause is set.
 */
using System.Collections;
using UnityEngine;

public class Event_CountDown : MonoBehaviour
{
    TextMesh _Text;
    Color _Color;

    bool _isActive = true;

    private void Awake()
    {
        _Text = GetComponent<TextMesh>();
        // Puts the text's renderer in the Switch sorting layer.
        GetComponent<MeshRenderer>().sortingLayerName = "Switch";
    }

    IEnumerator CountDown()
    {
        // _endTime is the end point: 30 s after FadeIn, measured on GameManager's timer.
        float _endTime = GameManager.Instance._timer + Lib.Bal._eventOnTime;
        while(GameManager.Instance._timer < _endTime)
        {
            // Rounds the remaining time to the nearest whole second: 4.6 s left shows 5, and 0.4 s
            // left shows 0.
            _Text.text = Mathf.RoundToInt((_endTime) - GameManager.Instance._timer).ToString();
            yield return Coroutine.WaitPause;
        }
        _Text.text = "0";
    }

    public void FadeIn()
    {
        StartCoroutine(FadeInSequence());
    }

    IEnumerator FadeInSequence()
    {
        if (_isActive)
        {
            // The countdown runs on its own and is not stopped by FadeOut.
            StartCoroutine(CountDown());

            _Color = _Text.color;
            _Color.a = 0f;

            while (_Color.a < 1f)
            {
                if (!GameManager._isPause)
                {
                    // Alpha rises by one fixed step per tick, so with a 0.02 s step it reaches 1
                    // after about 50 unpaused ticks.
                    _Color.a += Time.fixedDeltaTime;
                    _Text.color = _Color;

                    if (!_isActive) 
                        yield break;
                }
                yield return Coroutine.FixedUpdate;
            }
        }
    }

    public void FadeOut()
    {
        StartCoroutine(FadeOutSequence());
    }

    IEnumerator FadeOutSequence()
    {
        if (_isActive)
        {
            _isActive = false;
            _Text = this.GetComponent<TextMesh>();
            _Color = _Text.color;
            _Color.a = 1f;

            while (_Color.a > 0f)
            {
                if (!GameManager._isPause)
                {
                    _Color.a -= Time.fixedDeltaTime;
                    _Text.color = _Color;
                }
                yield return Coroutine.FixedUpdate;
            }
        }
    }
}
