/*
 * Colors the map's flat and noise child sprites for classic mode. Both step through four palettes
 * as the score passes each of the four _scoreProgressArray thresholds, and each pair blends over
 * about two seconds.
 */
using System.Collections;
using UnityEngine;

public class Obj_Color_Classic_Map : Obj_Color
{
    private IEnumerator Start()
    {
        SpriteRenderer _MapFlat = transform.Find("map_flat").GetComponent<SpriteRenderer>();
        SpriteRenderer _MapNoise = transform.Find("map_noise").GetComponent<SpriteRenderer>();

        // Starting colors are set directly, since ColorChanger blends from whatever color the
        // renderer already holds.
        _MapFlat.color = HexToColor("#F7B52C");
        _MapNoise.color = HexToColor("#EE6F0D");

        // The flat and noise blends for a stage start in the same frame and run in parallel.
        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[0]);
        StartCoroutine(ColorChanger(_MapFlat, "#E595A2"));
        StartCoroutine(ColorChanger(_MapNoise, "#DB6B7A"));

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[1]);
        StartCoroutine(ColorChanger(_MapFlat, "#7CB8C3"));
        StartCoroutine(ColorChanger(_MapNoise, "#417F8B"));

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[2]);
        StartCoroutine(ColorChanger(_MapFlat, "#DC5B6D"));
        StartCoroutine(ColorChanger(_MapNoise, "#584C72"));

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[3]);
        StartCoroutine(ColorChanger(_MapFlat, "#1AAD7A"));
        StartCoroutine(ColorChanger(_MapNoise, "#1A394F"));
    }
}
