using UnityEngine;
using System.Collections;

/// <summary>
/// Pooled bomb: a tail segment while its Snake_Body_Joint is on, a free bomb once detached, or a
/// guard bomb with Snake_BombGuard. A detached bomb flies along its up axis and blasts when its
/// timer runs out or when it touches an enemy or a bullet; it then goes back to the pool.
/// </summary>
public class Snake_Bomb : MonoBehaviour
{
    [HideInInspector]
    public bool _isActive;
    [HideInInspector]
    public bool _isAttached;
    [HideInInspector]
    public bool _isSpecial;
    [HideInInspector]
    public float _blastRadius = 1F;
    [HideInInspector]
    public float _blastDamage = 1F;
    [HideInInspector]
    public SpriteRenderer _Renderer;
    [HideInInspector]
    public Rigidbody2D _Rigidbody;

    private CircleCollider2D _Collider;

    private bool _isDetached;
    private float _moveSpeed;
    private float _blastTimer;

    /// <summary>
    /// Fuse of a bomb detached with a speed only; the tail's detaches use the same 1.5 s.
    /// </summary>
    private const float _detachBlastTime = 1.5F;

    private Vector3 _RendererScale;
    private int _sortingOrder;
    private float _colliderRadius;


    void Awake()
    {
        _Rigidbody = GetComponent<Rigidbody2D>();
        _Collider = GetComponent<CircleCollider2D>();
        _Renderer = GetComponentInChildren<SpriteRenderer>();

        // The prefab's values, put back on every return to the pool.
        _RendererScale = _Renderer.transform.localScale;
        _sortingOrder = _Renderer.sortingOrder;
        _colliderRadius = _Collider.radius;
    }

    /// <summary>
    /// The pool sets radius, damage and position before this runs. _isAttached is left to the
    /// joint's own OnEnable.
    /// </summary>
    void OnEnable()
    {
        _isActive = true;
        _Collider.enabled = true;
        _Renderer.enabled = true;
    }

    void Update()
    {
        if (!GameManager._isPause && _isActive && _isDetached)
        {
            _blastTimer -= Time.deltaTime;

            if (_blastTimer <= 0)
            {
                Blast();
            }
        }
    }

    void FixedUpdate()
    {
        if (!GameManager._isPause && _isActive && _isDetached)
        {
            _Rigidbody.MovePosition(transform.position + transform.up * _moveSpeed * Time.fixedDeltaTime);
        }
    }


    /// <summary>
    /// Free bomb heading in a random direction, blasting after 1.5 s.
    /// </summary>
    public void Detach(float bombSpeed)
    {
        Detach(bombSpeed, _detachBlastTime);
    }

    /// <summary>
    /// Time bomb heading in a random direction.
    /// </summary>
    public void Detach(float bombSpeed, float blastTimer)
    {
        Detach(bombSpeed, blastTimer, Random.Range(-180F, 180F));
    }

    /// <summary>
    /// The bomb flies along its up axis, turned to rotation degrees, at bombSpeed units per
    /// second and blasts after blastTimer seconds of play. A bomb that has already blasted is left
    /// alone, and a second call only sets a new speed, heading and fuse.
    /// </summary>
    public void Detach(float bombSpeed, float blastTimer, float rotation)
    {
        if (_isActive)
        {
            _isAttached = false;
            _isDetached = true;
            _moveSpeed = bombSpeed;
            _blastTimer = blastTimer;
            _Rigidbody.rotation = rotation;
        }
    }

    /// <summary>
    /// Leaves the tail as a free bomb. The callers disable the joint themselves right after, so
    /// the joint is not touched here: a joint disabled here would leave the head's body list before
    /// StopJoint disables _BodyList[0].
    /// </summary>
    public void TailDetach(float speed, float blastTimer)
    {
        Detach(speed, blastTimer);
    }


    /// <summary>
    /// Blasts once. The bomb stays one more frame with _isActive off, so its joint and guard see it
    /// and switch themselves off before it returns to the pool.
    /// </summary>
    private void Blast()
    {
        if (_isActive)
        {
            _isActive = false;
            _isDetached = false;
            _Collider.enabled = false;
            _Renderer.enabled = false;

            Util.CreateObject.Blast(transform.position, _blastRadius, _blastDamage);

            StartCoroutine(ReturnToPool());
        }
    }

    IEnumerator ReturnToPool()
    {
        yield return null;

        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (_isActive)
        {
            if (collider.gameObject.CompareTag("Enemy") || collider.gameObject.CompareTag("EnemyPawn") || collider.gameObject.CompareTag("Bullet"))
            {
                Blast();
            }
        }
    }

    /// <summary>
    /// Pooled object: running coroutines (a seeker too) stop here, and the size, sort order and
    /// special state a previous use gave it are reset.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();

        _isActive = false;
        _isAttached = false;
        _isDetached = false;
        _isSpecial = false;

        _Renderer.transform.localScale = _RendererScale;
        _Renderer.sortingOrder = _sortingOrder;
        _Collider.radius = _colliderRadius;
    }
}
