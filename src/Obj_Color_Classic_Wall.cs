/*
 * Colors the wall's flat and noise child sprites for classic mode and blends both to a new pair at
 * each of the four score thresholds in _scoreProgressArray, about two seconds per blend.
 */
using System.Collections;
using UnityEngine;

public class Obj_Color_Classic_Wall : Obj_Color
{
    private IEnumerator Start()
    {
        // The children must be named wall_flat and wall_noise; otherwise Find returns null and the
        // GetComponent call throws.
        SpriteRenderer _WallFlat = transform.Find("wall_flat").GetComponent<SpriteRenderer>();
        SpriteRenderer _WallNoise = transform.Find("wall_noise").GetComponent<SpriteRenderer>();

        _WallFlat.color = HexToColor("#F39E1D");
        _WallNoise.color = HexToColor("#EC5300");

        // Thresholds are compared with >, so a score exactly equal to a threshold does not start
        // its stage.
        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[0]);
        StartCoroutine(ColorChanger(_WallFlat, "#DB6B7A"));
        StartCoroutine(ColorChanger(_WallNoise, "#C14C5F"));

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[1]);
        StartCoroutine(ColorChanger(_WallFlat, "#367983"));
        StartCoroutine(ColorChanger(_WallNoise, "#26646E"));

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[2]);
        StartCoroutine(ColorChanger(_WallFlat, "#41365B"));
        StartCoroutine(ColorChanger(_WallNoise, "#60363C"));

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[3]);
        StartCoroutine(ColorChanger(_WallFlat, "#1A394F"));
        StartCoroutine(ColorChanger(_WallNoise, "#032A1C"));
    }
}
