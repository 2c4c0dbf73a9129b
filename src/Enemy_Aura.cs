/*
 * Fades this object's sprite in from transparent to opaque, raising alpha by Time.deltaTime on
 * each step, which takes about one second.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Aura : MonoBehaviour
{
	private IEnumerator Start ()
	{
		SpriteRenderer sr_Renderer = GetComponent <SpriteRenderer> ();
		Color c_Color = sr_Renderer.color;
		c_Color.a = 0f;

		while (c_Color.a < 1f)
		{
			c_Color.a += Time.deltaTime * 1f;
			sr_Renderer.color = c_Color;

			yield return Coroutine.WaitPause;
		}
	}
}
