/*
 * Runs a singularity effect. Activate waits one second of play, grows the sprite to the given
 * radius, holds it for Lib.Bal._singularityOnTime and then shrinks it away. While _isActive is
 * true, PullObjects marks active enemies within twice the radius as pulled toward this position,
 * and it releases them all when the effect ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Snake_Singularity : MonoBehaviour
{
    private SpriteRenderer _Renderer;
    private bool _isActive;
    private Vector2 _Point;
    private Vector2 _Scale = Vector2.zero;
    /// <summary>
    /// Read once, when the object is created.
    /// </summary>
    private float _onTime = Lib.Bal._singularityOnTime;

    private void Awake()
    {
        _Renderer = GetComponentInChildren<SpriteRenderer>();
    }

    private void Start()
    {
        _Renderer.transform.localScale = _Scale;
    }

    public void Activate(float radius)
    {
        StartCoroutine(ActivateSingularity(radius));
    }

    private IEnumerator ActivateSingularity(float radius)
    {

        yield return Coroutine.WaitForSecondsInPlay(1);

        _isActive = true;
        StartCoroutine(PullObjects(radius));

        // Grows 5 units per second on each axis, so a radius of 2 takes 0.4 s; any overshoot is
        // clamped to the radius afterwards.
        while (_Scale.x < radius)
        {

            if (!GameManager._isPause)
            {
                _Scale.x += Time.fixedDeltaTime * 5f;
                _Scale.y += Time.fixedDeltaTime * 5f;
                _Renderer.transform.localScale = _Scale;
            }

            yield return Coroutine.FixedUpdate;
        }

        _Scale.x = radius;
        _Scale.y = radius;
        _Renderer.transform.localScale = _Scale;

        yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(_onTime));

        // The shrink can pass zero by part of a step, so the scale is reset to zero at the end.
        while (_Scale.x > 0)
        {

            if (!GameManager._isPause)
            {
                _Scale.x -= Time.fixedDeltaTime * 5f;
                _Scale.y -= Time.fixedDeltaTime * 5f;
                _Renderer.transform.localScale = _Scale;
            }

            yield return Coroutine.FixedUpdate;
        }

        // Clearing _isActive ends the loop in PullObjects on its next fixed step.
        _isActive = false;
        _Scale = Vector2.zero;
        _Renderer.transform.localScale = _Scale;
    }

    private IEnumerator PullObjects(float radius)
    {
        while (_isActive)
        {
            if (!GameManager._isPause)
            {
                foreach (Enemy_Move _Enemy in GameManager.Instance._EnemyManager._ActiveEnemyList)
                {
                    // An enemy that is already pulled keeps its first origin. The range is twice
                    // the radius passed in, for example 6 units for radius 3.
                    if (!_Enemy._isPulled && Vector2.Distance(transform.position, _Enemy.transform.position) < radius * 2)
                    {
                        _Enemy._isPulled = true;
                        _Enemy._pulledOrigin = transform.position;
                    }
                }
            }

            yield return Coroutine.FixedUpdate;
        }

        // Every active enemy still marked as pulled is released, whichever effect marked it.
        foreach (Enemy_Move _Enemy in GameManager.Instance._EnemyManager._ActiveEnemyList)
        {
            if (_Enemy._isPulled)
            {
                _Enemy._isPulled = false;
            }
        }
    }
}
