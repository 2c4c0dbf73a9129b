/*
 * Event that, once the player has stayed inside long enough to light all twenty prims, triggers
 * the player's bomb-guard effect at the event's position. Awake, Start and Update hand off to the
 * base class, and Start runs EventEnable alongside Activate. When it fires, the event plays a
 * sound, briefly makes the player invincible, shows balloon 0, counts the event in the challenge
 * scene, and disables itself 1.25 seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using static ChallengeManager_Mission;

public class Event_General_BombGuard : Event_General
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
            // !_Head is Unity's object check, true once the player object is destroyed.
            if (!_playerEnter || !_Head || !_isActive)
            {
                // Clears from the last prim down, one per 5% of _deactivationTime, and stops as
                // soon as the player returns so the remaining progress is kept.
                for (int index = _PrimArray.Length - 1; index >= 0; index--)
                {
                    if (_PrimArray[index]._isVisible)
                    {
                        _PrimArray[index]._isVisible = false;
                        yield return Coroutine.WaitForSecondsInPlay(_deactivationTime * 0.05f);
                    }

                    if (_playerEnter && _Head && _isActive)
                    {
                        break;
                    }

                    yield return Coroutine.WaitPause;
                }
            }

            if (_playerEnter && _Head && _isActive)
            {
                // Lights from the first prim up, skipping ones already lit; with an activation
                // time of 6, each new prim takes 0.3 seconds, so a full run takes 6 seconds.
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
            // Only the last prim is checked, since prims are lit strictly in order.
            if (_PrimArray[_PrimArray.Length - 1]._isVisible)
            {
                _isActivated = true;
            }

            yield return Coroutine.WaitPause;
        }

        // If the player is gone, the reward is skipped but the event still disables.
        if (_Head != null)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._eventIndex, Lib.Aud._event);
            _Head.StartCoroutine(Util.Player.Invincible(2f));
            _Head.StartCoroutine(_Head.BombGuard(this.transform.position));
            GameObject.Find("textBalloon_Container").GetComponent<NGUIGame_TextBalloon>().ShowEventBalloons(0);

            if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay)
            {
                ChallengeManager.Instance._MissionManager.EventCnt(this.name);
            }
        }
        
        yield return Coroutine.WaitForSecondsInPlay(1.25f);
        StartCoroutine(EventDisable());
    }
}
