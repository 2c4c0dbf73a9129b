using UnityEngine;
using System.Collections;

/// <summary>
/// EMP burst around the player. While on, its trigger collider destroys enemy shots and drains
/// enemies; both know it by the object name "playerEMP2D(Clone)", so the object is never renamed.
/// The collider is enabled only while the burst lasts.
/// </summary>
public class Snake_EMP : MonoBehaviour
{
    [HideInInspector]
    public bool _isSpecial;

    private CircleCollider2D _Collider;
    private SpriteRenderer _Renderer;
    private Color _Color;
    private Vector2 _Scale = Vector2.zero;


    private void Awake()
    {
        _Collider = GetComponent<CircleCollider2D>();
        _Renderer = GetComponentInChildren<SpriteRenderer>();
    }

    private void Start()
    {
        _Collider.enabled = false;
        _Color = _Renderer.color;
        _Renderer.transform.localScale = _Scale;
    }

    public void Activate()
    {
        StopAllCoroutines();
        StartCoroutine(ActivateEMP());
    }

    /// <summary>
    /// The collider is at full radius (2, or 3 when special) for the whole _empOnTime; the picture
    /// grows to that radius and fades out over the same time. It stays on the player throughout.
    /// </summary>
    private IEnumerator ActivateEMP()
    {
        float radius = _isSpecial ? Lib.Bal._specialEmpRadius : Lib.Bal._empRadius;
        float timer = Lib.Bal._empOnTime;

        _Collider.radius = radius;
        _Collider.enabled = true;

        while (timer > 0)
        {
            if (GameManager.Instance._Player != null)
            {
                transform.position = GameManager.Instance._Player.transform.position;
            }

            if (!GameManager._isPause)
            {
                timer -= Time.deltaTime;

                float progress = 1 - Mathf.Clamp01(timer / Lib.Bal._empOnTime);
                _Scale.x = radius * progress;
                _Scale.y = radius * progress;
                _Renderer.transform.localScale = _Scale;
                _Color.a = 1 - progress;
                _Renderer.color = _Color;
            }

            yield return Coroutine.WaitPause;
        }

        _Collider.enabled = false;
        _Scale = Vector2.zero;
        _Renderer.transform.localScale = _Scale;
    }
}
