/*
 * Base behaviour for a map event that appears over a pillar, reacts while the player stands inside
 * it, and then removes itself. Subclasses call ParentAwake, ParentStart and ParentUpdate from
 * their own Awake, Start and Update, start EventEnable, and run their own activation loop. That
 * loop reads _isReady, _playerEnter, _activationTime and _deactivationTime and toggles the twenty
 * moving prims. EventEnable fades the pillar out, enables the five basic prims and sets the
 * timings. EventDisable hides everything, fades the pillar back in and destroys the object, while
 * the trigger callbacks track whether the player is inside.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using static ChallengeManager_Mission;
using Firebase.Analytics;
using Util;

public class Event_General : MonoBehaviour
{
    // Field
    protected Event_PrimMove[] _PrimArray = new Event_PrimMove[20];
    /// <summary>
    /// Five fixed children found by name; index 0 is the "back" sprite that is recoloured for
    /// broken events.
    /// </summary>
    Event_PrimBasic[] _PrimBasicArray = new Event_PrimBasic[5];
    /// <summary>
    /// Cleared by the first EventDisable so teardown runs once; the activation loops also treat
    /// false as the player being absent.
    /// </summary>
    public bool _isActive = true;

    public Pillar_Control _Pillar;
    protected Snake_Body_Head _Head;

    /// <summary>
    /// A broken event gets a purple tint, a fixed 6-second activation time, no countdown, no
    /// indicator and no timed shutdown.
    /// </summary>
    public bool _isBroken;
    /// <summary>
    /// Set by subclasses once the last prim is visible.
    /// </summary>
    public bool _isActivated;
    protected bool _playerEnter;
    /// <summary>
    /// Becomes true only after EventEnable's two one-second waits; subclasses wait on it before
    /// touching the prims.
    /// </summary>
    protected bool _isReady;
    /// <summary>
    /// Total time to light, or to clear, all twenty prims; each prim step waits 5% of it.
    /// </summary>
    protected float _activationTime;
    protected float _deactivationTime;

    /// <summary>
    /// Destroyed in EventEnable for broken events, which is why EventDisable checks it before use.
    /// </summary>
    Event_CountDown _CountDown;

    // Method
    protected void ParentAwake()
    {
        // event the parent
        this.transform.parent = GameManager.Instance._EventManager._EventContainer.transform;

        // set player
        _Head = GameManager.Instance._Player;

        // list up prim
        _PrimBasicArray[0] = transform.Find("back").GetComponent<Event_PrimBasic>();
        _PrimBasicArray[1] = transform.Find("magicCircle").GetComponent<Event_PrimBasic>();
        _PrimBasicArray[2] = transform.Find("magicOuter").GetComponent<Event_PrimBasic>();
        _PrimBasicArray[3] = transform.Find("background00").GetComponent<Event_PrimBasic>();
        _PrimBasicArray[4] = transform.Find("background01").GetComponent<Event_PrimBasic>();

        // countdown
        _CountDown = transform.Find("countDown").GetComponent<Event_CountDown>();

        // Takes the first twenty children of "back" in hierarchy order, so "back" must have at
        // least twenty children, each with an Event_PrimMove.
        for (int index = 0; index < _PrimArray.Length; index++)
        {
            _PrimArray[index] = transform.Find("back").GetChild(index).GetComponent<Event_PrimMove>();
        }
    }


    /// <summary>
    /// Broken events get no on-screen indicator.
    /// </summary>
    protected void ParentStart()
    {
        if (!_isBroken)
        {
            Util.GameNGUI.OpenIndicator(GameObject.Find("game_Panel"), this);
        }
    }

    /// <summary>
    /// Runs every frame. In the mission and tutorial play scenes with no mission active, it starts
    /// EventDisable so the event cannot count. Repeated starts do nothing further because
    /// EventDisable acts only while _isActive is true.
    /// </summary>
    protected void ParentUpdate()
    {
        // mission에서 발동 안할시 카운트 증가 방지
        if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay)
        {
            if (!ChallengeManager_Mission.InMission)
            {
                StartCoroutine(EventDisable());
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay)
        {
            if (!TutorialManager_Mission.InMission)
            {
                StartCoroutine(EventDisable());
            }
        }
    }

    /// <summary>
    /// Only colliders tagged Player matter; enter sets the flag and exit clears it, so a second
    /// overlapping player collider is not tracked separately.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        // player enter
        if (collider.CompareTag("Player"))
        {
            _playerEnter = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        // player exit
        if (collider.CompareTag("Player"))
        {
            _playerEnter = false;
        }
    }

    protected IEnumerator EventEnable()
    {
        // Lowered first so the activation loops stay parked until the setup below finishes.
        _isReady = false;

        // ready position
        if (_isBroken)
        {
            Color _BrokenColor = new Color32(176, 31, 191, 255);
            _PrimBasicArray[0].GetComponent<SpriteRenderer>().color = _BrokenColor;
            foreach (Event_PrimMove obj in _PrimArray)
            {
                obj.GetComponent<SpriteRenderer>().color = _BrokenColor;
            }
        }


        // The pillar fades out, the basic prims enable one second later, and the event is ready
        // after one more second.
        _Pillar.FadeOut();
        yield return Coroutine.WaitForSecondsInPlay(1f);

        foreach (Event_PrimBasic basic in _PrimBasicArray)
        {
            basic.StartCoroutine(basic.Enable());
        }

        yield return Coroutine.WaitForSecondsInPlay(1f);
        _isReady = true;

        if (_isBroken)
        {
            // Broken events use a fixed 6, so each prim takes 0.3 seconds to light; no
            // EventDisable is scheduled here, so they end only through activation or ParentUpdate.
            _activationTime = 6;
            _deactivationTime = Lib.Bal._eventDeactivationTime;

            Destroy(_CountDown.gameObject);
        }
        else
        {
            _activationTime = Lib.Bal._eventActivationTime;
            _deactivationTime = Lib.Bal._eventDeactivationTime;

            _CountDown.FadeIn();

            // An unbroken event shuts itself down after _eventOnTime whether or not it was
            // triggered.
            yield return Coroutine.WaitForSecondsInPlay(Lib.Bal._eventOnTime);
            StartCoroutine(EventDisable());
        }
    }

    /// <summary>
    /// Public so other code can end the event; only the first call has any effect.
    /// </summary>
    public IEnumerator EventDisable()
    {
        if (_isActive)
        {
            _isActive = false;
            foreach (Event_PrimMove prim in _PrimArray)
            {
                prim.StartCoroutine(prim.Disable());
            }

            foreach (Event_PrimBasic basic in _PrimBasicArray)
            {
                basic.StartCoroutine(basic.Disable());
            }

            if (_CountDown)
            {
                _CountDown.FadeOut();
            }

            // Gives the prims and the countdown 1.5 seconds to animate out before the pillar
            // returns and the object is destroyed.
            yield return Coroutine.WaitForSecondsInPlay(1.5f);

            _Pillar.FadeIn();

            Destroy(this.gameObject);
        }
    }
}
