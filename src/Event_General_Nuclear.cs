using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using static ChallengeManager_Mission;
using Firebase.Analytics;

/// <summary>
/// Event that sets off the player's nuclear blast at the event's position once the player has
/// stayed inside long enough to light all twenty prims. It shares its lifecycle with the base class
/// and uses the same light-and-clear loop as the other events. On firing it plays the event sound,
/// makes the player briefly invincible, and shows balloon 2. It counts the event in both the
/// tutorial and challenge scenes, then waits 2.75 seconds before disabling itself.
/// </summary>
public class Event_General_Nuclear : Event_General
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
            // Clearing pass: runs whenever the player is outside, destroyed, or the event is
            // inactive.
            if (!_playerEnter || !_Head || !_isActive)
            {
                for (int index = _PrimArray.Length - 1; index >= 0; index--)
                {
                    if (_PrimArray[index]._isVisible)
                    {
                        _PrimArray[index]._isVisible = false;
                        yield return Coroutine.WaitForSecondsInPlay(_deactivationTime * 0.05f);
                    }

                    // Leaves the clearing pass as soon as all three conditions hold again.
                    if (_playerEnter && _Head && _isActive)
                    {
                        break;
                    }

                    yield return Coroutine.WaitPause;
                }
            }

            if (_playerEnter && _Head && _isActive)
            {
                // Lighting pass; already lit prims cost no wait, so re-entry resumes where
                // progress stopped.
                for (int index = 0; index < _PrimArray.Length; index++)
                {
                    if (!_PrimArray[index]._isVisible)
                    {
                        _PrimArray[index]._isVisible = true;
                        yield return Coroutine.WaitForSecondsInPlay(_activationTime * 0.05f);
                    }

                    if (!_playerEnter || !_Head || !_isActive)
                    {
                        break;
                    }

                    yield return Coroutine.WaitPause;
                }
            }
            // Completion is judged by the last prim alone.
            if (_PrimArray[_PrimArray.Length - 1]._isVisible)
            {
                _isActivated = true;
            }

            yield return Coroutine.WaitPause;
        }

        if (_Head != null)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._eventIndex, Lib.Aud._event);
            _Head.StartCoroutine(Util.Player.Invincible(2f));
            _Head.StartCoroutine(_Head.NuclearBlast(this.transform.position));
            GameObject.Find("textBalloon_Container").GetComponent<NGUIGame_TextBalloon>().ShowEventBalloons(2);

            // Unlike the other events, this one also counts in the tutorial scene; the tutorial
            // counter takes no event name.
            if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay)
            {
                TutorialManager.Instance._MissionManager.EventCnt();
            }
            else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay)
            {
                ChallengeManager.Instance._MissionManager.EventCnt(this.name);
            }
        }

        // Waits longer here before disabling than the other events do.
        yield return Coroutine.WaitForSecondsInPlay(2.75f);
        StartCoroutine(EventDisable());
    }
}
