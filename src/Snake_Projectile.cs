/*
 * Moves a player projectile straight ahead each physics step and removes it, with a blast effect,
 * when it touches enemies, enemy pawns, bullets, walls or obstacles. A special projectile instead
 * splits after Lib.Bal._specialMissileTime into two projectiles angled 15 degrees to either side.
 * Its color follows the shared player color every frame.
 */
using UnityEngine;

public class Snake_Projectile : MonoBehaviour
{
    public bool _isSpecial;
    public float _moveSpeed;
    [HideInInspector] public Obj_Trail _Trail;

    private SpriteRenderer _Sprite;
    private Rigidbody2D _Rigidbody;

    private void Awake()
    {
        _Sprite = GetComponent<SpriteRenderer>();
        _Rigidbody = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        // Placed under the pool container, so it does not move with the object that spawned it.
        transform.parent = GameManager.Instance._PoolManager._poolContainer.transform;
        _Sprite.color = GameManager.Instance._PlayerColor;

        if (_isSpecial)
        {
            Invoke("DivideMissile", Lib.Bal._specialMissileTime);
        }
    }

    private void Update()
    {
        _Sprite.color = GameManager.Instance._PlayerColor;
    }

    private void FixedUpdate()
    {
        if (!GameManager._isPause)
        {
            _Rigidbody.MovePosition(transform.position + transform.up * _moveSpeed * Time.fixedDeltaTime);
        }
    }

    private void DivideMissile()
    {
        var _RabbitMissile = Resources.Load<GameObject>("Prefabs/Player/playerProjectile2D");
        Util.CreateObject.PlayerProjectile(_RabbitMissile, transform.position, Quaternion.Euler(transform.eulerAngles + new Vector3(0, 0, 15)), false);
        Util.CreateObject.PlayerProjectile(_RabbitMissile, transform.position, Quaternion.Euler(transform.eulerAngles + new Vector3(0, 0, -15)), false);
        // _Trail must be set before a split or a hit, since every removal path turns it off before
        // destroying this object.
        _Trail._isActive = false;
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.gameObject.CompareTag("Enemy") || collider.gameObject.CompareTag("EnemyPawn") || collider.gameObject.CompareTag("Bullet"))
        {
            // Hits on enemy-type objects put the blast one unit ahead along the heading;
            // TransformDirection ignores scale, so the offset stays one unit.
            Util.CreateObject.Blast(transform.position + transform.TransformDirection(Vector2.up), 1f, 1f);
            _Trail._isActive = false;
            Destroy(gameObject);
        }
        else if (collider.gameObject.CompareTag("Wall"))
        {
            Util.CreateObject.Blast(transform.position, 1f, 1f);
            _Trail._isActive = false;
            Destroy(gameObject);
        }
        else if (collider.gameObject.CompareTag("Obstacle"))
        {
            Util.CreateObject.Blast(transform.position, 1f, 1f);
            _Trail._isActive = false;
            Destroy(gameObject);
        }
    }
}
