/*
 * Runs a fuel carrier that fades in, then drives straight ahead and bounces off walls while
 * tracking whether the player is within Lib.Bal._fuelActivateDistance. Start launches three
 * coroutines for the radar, the connection line and the supply sprite, all found under the parent
 * container. Each of them waits on _isMoving, which Start sets only after the fade-in ends. Update
 * owns _isConnected, and the coroutines read it to fade their visuals in or out and to place them
 * between carrier and player. In challenge and tutorial scenes the carrier removes itself and its
 * whole container when no mission is running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Snake_FuelCarrier : MonoBehaviour
{
    /// <summary>
    /// True while the player is within Lib.Bal._fuelActivateDistance; Update sets it and
    /// LineControl and FuelControl read it.
    /// </summary>
    public bool _isConnected = false;
    public float _moveSpeed;
    public float _turnSpeed;

    private int _direction;
    private bool _isMoving = false;

    private Rigidbody2D _Rigidbody;
    private GameObject _Container;
    private Vector2 _Point;
    private float _rotation;
    /// <summary>
    /// Seconds left before another wall bounce is accepted; Update counts it down only while the
    /// carrier is moving.
    /// </summary>
    private float _collisionTimer;

    private void Awake()
    {
        _Rigidbody = GetComponent<Rigidbody2D>();
        _Rigidbody.freezeRotation = true;
        // The radar, line and supply objects are looked up under this parent container, and
        // DestroyFriendly destroys the container as a whole.
        _Container = transform.parent.gameObject;
    }

    private IEnumerator Start()
    {

        StartCoroutine(RadarControl());
        StartCoroutine(LineControl());
        StartCoroutine(FuelControl());

        // The collider stays off during the fade-in, so no wall contact can turn the carrier
        // before it starts moving.
        Collider2D _Collider = GetComponent<Collider2D>();
        _Collider.enabled = false;

        SpriteRenderer[] _RendererArray = GetComponentsInChildren<SpriteRenderer>();
        Color _Color = GameManager.Instance._PlayerColor;

        // Outside the title scene the fade starts from transparent; in the title scene it starts
        // from the player color's own alpha, so the loop may not run at all.
        if (SceneManager.GetActiveScene().buildIndex != Lib.Scn._01Title)
        {
            _Color.a = 0;
        }

        while (_Color.a < 1)
        {
            // Alpha rises by 1 per second, so a fade from 0 takes about one second.
            _Color.a += Time.deltaTime * 1f;

            foreach (SpriteRenderer _Renderer in _RendererArray)
            {
                _Renderer.color = _Color;
            }

            yield return Coroutine.WaitPause;
        }

        // Setting _isMoving releases the WaitUntil in all three visual coroutines and lets
        // FixedUpdate and the bounce timer run.
        _isMoving = true;
        _Collider.enabled = true;
    }

    private void Update()
    {

        if (_isMoving && _collisionTimer > 0)
        {
            _collisionTimer -= Time.deltaTime;
        }

        if (GameManager.Instance._Player)
        {

            // The same threshold is used in both directions, so a distance exactly equal to it
            // keeps the current state.
            if (!_isConnected)
            {
                if (Vector2.Distance(GameManager.Instance._Player.transform.position, transform.position) < Lib.Bal._fuelActivateDistance)
                {
                    _isConnected = true;
                }
            }
            else
            {
                if (Vector2.Distance(GameManager.Instance._Player.transform.position, transform.position) > Lib.Bal._fuelActivateDistance)
                {
                    _isConnected = false;
                }
            }
        }
        else
        {
            // With no player, the carrier always counts as disconnected.
            _isConnected = false;
        }

        if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay)
        {
            if (!ChallengeManager_Mission.InMission && GameManager.Instance._isPlaying)
            {
                // The chance per frame is 3 × deltaTime. At 60 fps that is 3 × 0.0167 ≈ 0.05 per
                // frame, so outside a mission the carrier lasts about a third of a second on
                // average.
                if (Random.value < 3f * Time.deltaTime)
                {
                    DestroyFriendly();
                }
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay)
        {
            // In the tutorial the carrier is removed on the first frame outside a mission, with no
            // random delay.
            if (!TutorialManager_Mission.InMission)
            {
                DestroyFriendly();
            }
        }
    }

    private void FixedUpdate()
    {

        if (!GameManager._isPause)
        {
            if (_isMoving)
            {
                // Moves forward along the local up axis; for example, _moveSpeed 2 with a 0.02 s
                // fixed step advances 0.04 units per step.
                _Rigidbody.MovePosition(transform.position + transform.up * _moveSpeed * Time.fixedDeltaTime);
            }
        }
    }

    private void OnCollisionStay2D(Collision2D collider)
    {

        // The timer stops one ongoing contact from reflecting the heading again on every physics
        // step, which would turn it back and forth.
        if (_collisionTimer <= 0)
        {

            if (collider.gameObject.CompareTag("Wall"))
            {
                _Point = Vector3.Reflect(transform.up, collider.contacts[0].normal);
                // Atan2 measures from +x, but the carrier's forward is local up, so 90 is
                // subtracted. A reflected heading of (1,0) gives 0 − 90 = −90, and a rotation of
                // −90 turns up (0,1) to point along +x.
                _rotation = Mathf.Atan2(_Point.y, _Point.x) * Mathf.Rad2Deg - 90;

                _Rigidbody.rotation = _rotation;
                _direction = -_direction;
                _collisionTimer = 0.5f;
            }
        }
    }

    private IEnumerator CircularMove(float minTime, float maxTime)
    {
        _direction = Util.Other.RandomSign;
        float _randomTime = Random.Range(minTime, maxTime);

        while (true)
        {
            if (!GameManager._isPause)
            {

                while (_randomTime > 0)
                {

                    if (!GameManager._isPause)
                    {
                        if (_isMoving)
                        {
                            _Rigidbody.rotation += _turnSpeed * _direction * Time.fixedDeltaTime;
                            _randomTime -= Time.fixedDeltaTime;
                        }
                    }

                    yield return Coroutine.FixedUpdate;
                }

                _direction = Util.Other.RandomSign;
                _randomTime = Random.Range(minTime, maxTime); ;
            }

            yield return Coroutine.FixedUpdate;
        }
    }

    private IEnumerator RadarControl()
    {

        // The radar starts hidden. Once the carrier moves, it fades to full alpha at 1 per second
        // and is moved to the carrier's position every frame, because it sits under the container
        // and not under this object.
        GameObject _Radar = _Container.transform.Find("playerFuelRadar2D").gameObject;
        SpriteRenderer _RadarSprite = _Radar.GetComponent<SpriteRenderer>();
        Color _Color = _RadarSprite.color;
        _Color.a = 0;
        _RadarSprite.color = _Color;

        yield return new WaitUntil(() => _isMoving);

        while (true)
        {
            if (_Color.a < 1)
            {
                _Color.a += 1 * Time.deltaTime;
                _RadarSprite.color = _Color;
            }

            _Radar.transform.position = transform.position;
            yield return 0;
        }
    }

    private IEnumerator LineControl()
    {

        // Point 0 is the carrier and point 1 the player; the same array is reused every frame.
        Vector3[] _PositionArray = new Vector3[2];
        LineRenderer _Line = _Container.transform.Find("playerFuelConnection2D").GetComponent<LineRenderer>();
        _Line.sortingLayerName = "Env";
        _Line.sortingOrder = 1;
        Color _Color = Color.black;
        _Color.a = 0;
        _Line.startColor = _Color;
        _Line.endColor = _Color;

        yield return new WaitUntil(() => _isMoving);

        // Alternates between a connected phase and a disconnected phase until the player is gone.
        while (GameManager.Instance._Player)
        {
            while (_isConnected && GameManager.Instance._Player)
            {

                // While connected, alpha rises at 1 per second to about 0.5, and both ends follow
                // the carrier and the player.
                if (_Color.a < 0.5f)
                {
                    _Color.a += 1 * Time.deltaTime;
                    _Line.startColor = _Color;
                    _Line.endColor = _Color;
                }

                _PositionArray[0] = transform.position;
                _PositionArray[1] = GameManager.Instance._Player.transform.position;
                _Line.SetPositions(_PositionArray);

                yield return Coroutine.WaitPause;
            }

            while (!_isConnected && GameManager.Instance._Player)
            {

                // While disconnected, the line fades out, and its ends are updated only while it
                // is still visible.
                if (_Color.a > 0)
                {
                    _Color.a -= 1 * Time.deltaTime;
                    _Line.startColor = _Color;
                    _Line.endColor = _Color;

                    _PositionArray[0] = transform.position;
                    _PositionArray[1] = GameManager.Instance._Player.transform.position;
                    _Line.SetPositions(_PositionArray);
                }

                yield return Coroutine.WaitPause;
            }

            yield return Coroutine.WaitPause;
        }

        // Once the player is gone, the line fades out with only its carrier end updated, since
        // there is no player position left to read.
        while (_Color.a > 0)
        {
            _Color.a -= 1 * Time.deltaTime;
            _Line.startColor = _Color;
            _Line.endColor = _Color;

            _PositionArray[0] = transform.position;
            _Line.SetPositions(_PositionArray);
            yield return Coroutine.WaitPause;
        }
    }

    private IEnumerator FuelControl()
    {

        // Built once and reused at the end of every cycle.
        WaitUntil WaitConnection = new WaitUntil(() => _isConnected);

        GameObject _Supply = _Container.transform.Find("playerFuelSupply2D").gameObject;
        SpriteRenderer[] _SupplyRendererArray = _Supply.GetComponentsInChildren<SpriteRenderer>();
        Color _Color = GameManager.Instance._PlayerColor;
        _Color.a = 0;

        foreach (SpriteRenderer _Renderer in _SupplyRendererArray)
        {
            _Renderer.color = _Color;
        }

        yield return new WaitUntil(() => _isMoving);

        float _distance = 0;
        float _moveDistance = 0;

        while (GameManager.Instance._Player)
        {
            // _moveDistance is how far the supply sprite has travelled from the carrier; each
            // cycle restarts it at the carrier.
            _moveDistance = 0;
            _Supply.transform.position = transform.position;
            Vector2 _Point;

            while (_isConnected && GameManager.Instance._Player)
            {
                _distance = Vector2.Distance(_Supply.transform.position, GameManager.Instance._Player.transform.position);

                // The supply moves out along the carrier-to-player direction at 5 units per
                // second, and it restarts at the carrier once it is within 0.5 of the player; for
                // example, after 0.2 s it is 1 unit out.
                if (_distance > 0.5f)
                {
                    _Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
                    _Supply.transform.position = (Vector2)transform.position + _Point * _moveDistance;
                    _moveDistance += 5 * Time.deltaTime;
                }
                else
                {
                    _Supply.transform.position = transform.position;
                    _moveDistance = 0;
                }

                // When connected, the supply shows at full alpha at once instead of fading in.
                if (_Color.a < 1)
                {
                    _Color.a = 1;
                    foreach (SpriteRenderer _Renderer in _SupplyRendererArray)
                    {
                        _Renderer.color = _Color;
                    }
                }

                yield return Coroutine.WaitPause;
            }

            // After disconnection the supply keeps travelling while it fades at 1 per second; the
            // loop then waits for the next connection.
            while (!_isConnected && _Color.a > 0 && GameManager.Instance._Player)
            {
                _distance = Vector2.Distance(_Supply.transform.position, GameManager.Instance._Player.transform.position);

                if (_distance > 0.5f)
                {
                    _Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
                    _Supply.transform.position = (Vector2)transform.position + _Point * _moveDistance;
                    _moveDistance += 5 * Time.deltaTime;
                }
                else
                {
                    _Supply.transform.position = transform.position;
                    _moveDistance = 0;
                }

                _Color.a -= Time.deltaTime;

                foreach (SpriteRenderer _Renderer in _SupplyRendererArray)
                {
                    _Renderer.color = _Color;
                }

                yield return Coroutine.WaitPause;
            }

            yield return WaitConnection;
        }
    }

    public void DestroyFriendly()
    {
        // The effect is sized at twice the carrier's x scale. Destroying the container also
        // removes this object and the radar, line and supply objects under it.
        Util.CreateObject.EnemyDestroy(transform.position, transform.localScale.x * 2);
        Destroy(_Container);
    }
}
