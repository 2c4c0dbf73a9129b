using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using static ChallengeManager_Mission;

/// <summary>
/// Event that grants the player invincibility for _invincibleTime once the player has stayed inside
/// long enough to light all twenty prims. It shares its lifecycle with the base class and uses the
/// same light-and-clear loop as the other events. On firing it plays the event sound, applies a
/// 2-second invincibility and then the longer one, shows balloon 1, counts the event in the
/// challenge scene, and disables itself after one second.
/// </summary>
public class Event_General_Invinvcible : Event_General
{
    void Awake()
    {
        ParentAwake();
    }

    void Start()
    {
        ParentStart();

        StartCoroutine(EventEnable());
        StartCoroutine(Activate());
    }

    private void Update()
    {
        ParentUpdate();
    }

    IEnumerator Activate()
    {
        yield return new WaitUntil(() => _isReady);

        while (!_isActivated)
        {
            // Player absent, destroyed, or event no longer active: clear progress from the top
            // down.
            if (!_playerEnter || !_Head || !_isActive)
            {
                for (int index = _PrimArray.Length - 1; index >= 0; index--)
                {
                    if (_PrimArray[index]._isVisible)
                    {
                        _PrimArray[index]._isVisible = false;
                        yield return Coroutine.WaitForSecondsInPlay(_deactivationTime * 0.05f);
                    }

                    // Checked after every prim so a returning player interrupts clearing straight
                    // away.
                    if (_playerEnter && _Head && _isActive)
                    {
                        break;
                    }

                    yield return Coroutine.WaitPause;
                }
            }

            if (_playerEnter && _Head && _isActive)
            {
                // Resumes lighting from the lowest unlit prim, one per 5% of _activationTime.
                for (int index = 0; index < _PrimArray.Length; index++)
                {
                    if (!_PrimArray[index]._isVisible)
                    {
                        _PrimArray[index]._isVisible = true;
                        yield return Coroutine.WaitForSecondsInPlay(_activationTime * 0.05f);
                    }

                    // Leaving mid-run stops lighting; the lit prims stay until the next clearing
                    // pass.
                    if (!_playerEnter || !_Head || !_isActive)
                    {
                        break;
                    }

                    yield return Coroutine.WaitPause;
                }
            }
            // The loop ends only when the final prim is visible.
            if (_PrimArray[_PrimArray.Length - 1]._isVisible)
            {
                _isActivated = true;
            }

            yield return Coroutine.WaitPause;
        }

        // Runs only if the player object still exists; disabling happens either way.
        if (_Head != null)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._eventIndex, Lib.Aud._event);
            _Head.StartCoroutine(Util.Player.Invincible(2f));
            _Head.StartCoroutine(_Head.Invincible(Lib.Bal._invincibleTime));
            GameObject.Find("textBalloon_Container").GetComponent<NGUIGame_TextBalloon>().ShowEventBalloons(1);

            if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay)
            {
                ChallengeManager.Instance._MissionManager.EventCnt(this.name);
            }
        }
        yield return Coroutine.WaitForSecondsInPlay(1f);
        StartCoroutine(EventDisable());
    }
}
