/*
 * Tints an NGUI sprite through the same classic score stages as the map, but only at stages where
 * the sprite is not fully transparent.
 */
using System.Collections;
using UnityEngine;

public class Obj_Color_Classic_PassiveSkill : Obj_Color
{
    private IEnumerator Start()
    {
        UISprite _Sprite = GetComponent<UISprite>();

        // Waits one frame before reading alpha for the first time.
        yield return null;
        // At each stage a sprite with alpha 0 keeps its color; that stage is skipped, not
        // deferred, and later stages are still checked.
        if (_Sprite.alpha != 0f) _Sprite.color = HexToColor("#F7B52C");

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[0]);
        if(_Sprite.alpha != 0f) StartCoroutine(ColorChanger(_Sprite, "#E595A2"));

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[1]);
        if (_Sprite.alpha != 0f) StartCoroutine(ColorChanger(_Sprite, "#7CB8C3"));

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[2]);
        if (_Sprite.alpha != 0f) StartCoroutine(ColorChanger(_Sprite, "#DC5B6D"));

        yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[3]);
        if (_Sprite.alpha != 0f) StartCoroutine(ColorChanger(_Sprite, "#1AAD7A"));
    }
}
