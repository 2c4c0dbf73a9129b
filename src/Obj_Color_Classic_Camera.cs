/*
 * Sets the main camera background to its starting color. Each time the classic score exceeds the
 * next of four thresholds in _scoreProgressArray, it starts a two-second blend to a new color.
 */
using System.Collections;
using UnityEngine;

public class Obj_Color_Classic_Camera : Obj_Color
{
    private IEnumerator Start()
    {
        Camera.main.backgroundColor = HexToColor("#F6B029");

        // Each wait begins only after the previous one passes, so the stages run in index order.
        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[0]);
        StartCoroutine(ColorChanger(Camera.main, "#E595A2"));

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[1]);
        StartCoroutine(ColorChanger(Camera.main, "#7AACB6"));

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[2]);
        StartCoroutine(ColorChanger(Camera.main, "#884753"));

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[3]);
        StartCoroutine(ColorChanger(Camera.main, "#1A7F69"));
    }
}
