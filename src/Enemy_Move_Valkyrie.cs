/*
 * Sets up a Valkyrie enemy. The mutant and boss variants are recoloured, and the boss is also
 * scaled, made tougher and made 1.2 times faster in both move and turn speed. Sprites then fade in
 * before collision and CircularMove start. In the scenes checked below, every variant gets a
 * runtime-added Enemy_Action whose firing pattern depends on the variant.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Util;

public class Enemy_Move_Valkyrie : Enemy_Move
{
	IEnumerator Start ()
	{
		// Override enemy speed based on level progress
		SpeedLevelCheck(Lib.Bal._easyValkyrie, Lib.Bal._normalValkyrie, Lib.Bal._hardValkyrie);
		
		Collider2D _Collider = GetComponent<Collider2D> ();
		_Collider.enabled = false;
		
		SpriteRenderer[] _RendererArray = GetComponentsInChildren<SpriteRenderer>();
		Color _Color = _RendererArray[0].color;
		// _isMut is checked before _isBoss here and again when the firing pattern is picked, so a
		// mutant boss is handled purely as a mutant.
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
			
			GetComponent<Enemy_Control>()._health = 80;

			// Increase speed
			_defaultMoveSpeed = _defaultMoveSpeed * 1.2f;
			_currentMoveSpeed = _defaultMoveSpeed;
			_defaultTurnSpeed = _defaultTurnSpeed * 1.2f;
			_currentTurnSpeed = _defaultTurnSpeed;
		}
		
		// Alpha resets to zero outside the title scene and rises by Time.deltaTime per step,
		// giving roughly a one-second fade.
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
		StartCoroutine(CircularMove(2.5f, 5));

		// Start shooting bullets only in selected levels
		if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._03ClassicPlay || SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay
                                                          || SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay || SceneManager.GetActiveScene().buildIndex == Lib.Scn._13InvasionPlay)
		{
			Enemy_Action _action = gameObject.AddComponent<Enemy_Action>();
			if (_isMut)
			{
				_action.StartCoroutine(_action.ShootBulletsTwdOrCircular(15f, Lib.Bal._valkyrieBulletsCnt, Lib.Bal._hardValkyrieReloadTime));
			}
			else if (_isBoss)
			{
				// The boss runs two firing coroutines at once on the same Enemy_Action, and passes
				// 12 where the normal variant passes Lib.Bal._valkyrieReloadTime.
				_action.StartCoroutine(_action.ShootBulletTwd(Lib.Bal._valkyrieDistance, Lib.Bal._valkyrieBulletsCnt, 12f));
				_action.StartCoroutine(_action.ShootBulletsCircular(20f, 7.5f));
			}
			else
			{
				_action.StartCoroutine(_action.ShootBulletTwd(Lib.Bal._valkyrieDistance, Lib.Bal._valkyrieBulletsCnt, Lib.Bal._valkyrieReloadTime));
			}
		}
	}
}
