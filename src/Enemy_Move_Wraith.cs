/*
 * Sets up a Wraith enemy: it fades in with its collider off, then enables collision and starts
 * CircularMove. In the scenes checked below it adds an Enemy_Action at runtime and starts missile
 * fire, with different timings and counts for the mutant, boss and normal variants.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Util;

public class Enemy_Move_Wraith : Enemy_Move
{
	IEnumerator Start ()
	{
		// Override enemy speed based on level progress
		SpeedLevelCheck(Lib.Bal._easyWraith, Lib.Bal._normalWraith, Lib.Bal._hardWraith);
		
		Collider2D _Collider = GetComponent<Collider2D> ();
		_Collider.enabled = false;
		
		SpriteRenderer[] _RendererArray = GetComponentsInChildren<SpriteRenderer>();
		Color _Color = _RendererArray[0].color;
		// Mutant takes precedence over boss, both here and when the attack is chosen; only the
		// boss gets the larger scale, an aura and 70 health.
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

			GetComponent<Enemy_Control>()._health = 70;
		}
		
		// Outside the title scene the sprites start fully transparent and reach full opacity after
		// about one second.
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
		StartCoroutine(CircularMove(1f, 2f));

		// Start shooting only in selected levels
		if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._03ClassicPlay || SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay
                                                          || SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay || SceneManager.GetActiveScene().buildIndex == Lib.Scn._13InvasionPlay)
		{
			Enemy_Action _action = gameObject.AddComponent<Enemy_Action>();
			if (_isMut)
			{
				_action.StartCoroutine(_action.ShootMissile(Lib.Bal._hardWraithReloadTime, Lib.Bal._hardWraithMissilesCnt));
			}
			else if (_isBoss)
			{
				// The boss is the only variant that fires bullets, and it runs them alongside its
				// missiles as two coroutines on the same component.
				_action.StartCoroutine(_action.ShootBulletTwd(20f, 1f, Lib.Bal._bossWraithBulletsReloadTime));
				_action.StartCoroutine(_action.ShootMissile(Lib.Bal._bossWraithMissilesReloadTime, Lib.Bal._bossWraithMissilesCnt));
			}
			else
			{
				_action.StartCoroutine(_action.ShootMissile(Lib.Bal._wraithReloadTime, 1f));
			}
		}
	}
}
