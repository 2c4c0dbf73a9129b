/*
 * Spawns random timed events on the pillars in the scene. Awake collects every active
 * Pillar_Control and loads the event prefabs, and each mode's start method then runs one of two
 * spawn coroutines. A spawn coroutine picks a random pillar that is not active and creates an
 * event on it. It then waits until that event clears its own _isActive, and waits a cool time
 * before the next pick. _Event always holds the most recently created event and is shared by the
 * coroutines and ChallengeStartBrokenEvent; StopEventSpawn stops every coroutine running on this
 * component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager_Event : MonoBehaviour
{
    // object
    [HideInInspector]
    public GameObject _EventContainer;

    // array & list
    [HideInInspector]
    public Pillar_Control[] _PillarArray;
    [HideInInspector]
    public GameObject[] _EventArray;

    // method
    private Event_General _Event;

    // awake
    private void Awake()
    {
        _EventContainer = new GameObject("eventContainer");

        // Only pillars present and active when Awake runs are collected; pillars created later are
        // never picked.
        _PillarArray = FindObjectsOfType<Pillar_Control>();
        // The order of this array is what the eventIndex passed to TutorialStart indexes into.
        _EventArray = Resources.LoadAll<GameObject>("Prefabs/Events");
    }

    // start
    public void TutorialStart(int eventIndex)
    {
        // -1 selects random events, with a 10 s opening delay and the balance cool time; any other
        // value spawns only _EventArray[eventIndex] with no opening delay and a fixed 3 s cool
        // time, for example TutorialStart(2) repeats only the third prefab.
        if (eventIndex == -1)
        {
            StartCoroutine(EventSpawn());
        }
        else
        {
            StartCoroutine(EventSpawn(eventIndex, 3.0f));
        }
    }

    public void ClassicStart() { StartCoroutine(EventSpawn()); }

    public void ChallengeStartEventSpawn() { StartCoroutine(EventSpawn()); }
    public void ChallengeStartBrokenEvent()
    {
        // Every pillar gets a random event at once, whether or not it is active, and each one is
        // flagged broken; afterwards _Event refers to the event on the last pillar.
        for (int i = 0; i < _PillarArray.Length; i++)
        {
            _Event = Util.CreateObject.Event(_EventArray[UnityEngine.Random.Range(0, _EventArray.Length)], _PillarArray[i]);

            _Event._isBroken = true;
        }
    }

    public void InvasionStart() { StartCoroutine(EventSpawn()); }

    // stop
    public void StopEventSpawn() { StopAllCoroutines(); }

    // method
    public void VisualizePillar(bool isVisible)
    {
        for (int i = 0; i < _PillarArray.Length; i++)
        {
            _PillarArray[i].Visualize(isVisible);
        }
    }

    // coroutine
    private IEnumerator EventSpawn()
    {
        // local
        Pillar_Control _TargetPillar;

        yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(10.0f));

        // This loop never ends by itself; only StopEventSpawn ends it. If every pillar stays
        // active it waits one frame between picks.
        while (true)
        {
            // The integer Random.Range excludes its upper bound, so the index runs from 0 to
            // Length - 1.
            _TargetPillar = _PillarArray[UnityEngine.Random.Range(0, _PillarArray.Length)];

            if (!_TargetPillar._isActive)
            {
                _Event = Util.CreateObject.Event(_EventArray[UnityEngine.Random.Range(0, _EventArray.Length)], _TargetPillar);

                // The lambda reads the _Event field, not a copy, so if another method reassigns
                // _Event during the wait, the wait follows the new event.
                yield return new WaitWhile(() => _Event._isActive);
                yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(Lib.Bal._eventCoolTime));
            }
            else
            {
                yield return null;
            }
        }
    }
    /// <summary>
    /// Tutorial variant of the loop above, with a fixed prefab and a caller-supplied cool time in
    /// place of the random prefab and balance value.
    /// </summary>
    private IEnumerator EventSpawn(int eventIndex, float coolTime)
    {
        // local
        Pillar_Control _TargetPillar;

        while (true)
        {
            _TargetPillar = _PillarArray[UnityEngine.Random.Range(0, _PillarArray.Length)];

            if (!_TargetPillar._isActive)
            {
                // eventIndex must be a valid index into _EventArray; it is not checked here.
                _Event = Util.CreateObject.Event(_EventArray[eventIndex], _TargetPillar);

                yield return new WaitWhile(() => _Event._isActive);
                yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(coolTime));
            }
            else
            {
                yield return null;
            }
        }
    }
}
