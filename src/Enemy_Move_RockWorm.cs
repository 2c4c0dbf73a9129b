/*
 * Sets up a Rock Worm enemy: tints and scales the mutant or boss variant, fades its sprites in
 * with the collider off, then enables collision and starts CircularMove. Bosses also get a longer
 * tail and, in the scenes checked below, a runtime-added Enemy_Action that fires circular bullet
 * rounds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Util;

public class Enemy_Move_RockWorm : Enemy_Move
{
	IEnumerator Start () 
	{
		// Override enemy speed based on level progress
		SpeedLevelCheck(Lib.Bal._easyRockWorm, Lib.Bal._normalRockWorm, Lib.Bal._hardRockWorm);
		
		Collider2D _Collider = GetComponent<Collider2D> ();
		_Collider.enabled = false;

		SpriteRenderer[] _RendererArray = GetComponentsInChildren<SpriteRenderer>();
		Color _Color = _RendererArray[0].color;
		// _isMut is tested first, so a worm flagged both ways gets the mutant tint and none of the
		// boss changes.
		if (_isMut)
		{
			_Color.r = 0.76f;
			_Color.g = 0.05f;
			_Color.b = 0.13f;
		}
		else if (_isBoss)
		{
			transform.localScale = (Vector2) transform.localScale * 1.5f;
			_Color.r = 0.9f;
			_Color.g = 0.25f;
			_Color.b = 0.9f;
			GameObject _Aura = NGUITools.AddChild(gameObject, Resources.Load<GameObject>("Prefabs/Enemies/bossAura_Sprite"));
			_Aura.transform.localScale = new Vector2(0.6f, 0.6f);
			
			GetComponent<Enemy_RockWormBody>()._tailDistance = 30;
			GetComponent<Enemy_Control>()._health = 80;
		}
		
		if (SceneManager.GetActiveScene().buildIndex != Lib.Scn._01Title)
			_Color.a = 0;
		while (_Color.a < 1)
		{
			_Color.a += Time.deltaTime * 1f;
			foreach (SpriteRenderer _Render in _RendererArray)
			{
				_Render.color = _Color;
			}
			yield return Coroutine.WaitPause;
		}
		
		_isMoving = true;
		_Collider.enabled = true;
		StartCoroutine(CircularMove(0.5f, 1f));

		// Start shooting bullets only in selected levels
		if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._03ClassicPlay || SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay
                                                          || SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay || SceneManager.GetActiveScene().buildIndex == Lib.Scn._13InvasionPlay)
		{
			if (_isBoss)
			{
				// The shooting coroutine is started on the added Enemy_Action, so it runs under
				// that component rather than this one.
				Enemy_Action _action = gameObject.AddComponent<Enemy_Action>();
				_action.StartCoroutine(_action.ShootBulletsCircular(Lib.Bal._bossRockWormBulletsCnt, Lib.Bal._bossRockWormReloadTime));
			}
		}
	}
}
