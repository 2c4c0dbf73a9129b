/*
 * Spawns an Apache enemy. Start sets its speeds, disables its collider, and tints and fades in
 * every child sprite; only then does it enable movement, collision and circular steering. In the
 * classic, challenge, tutorial and invasion scenes it also adds an Enemy_Action and starts one
 * firing pattern: a forward spread for _isMut and plain enemies, and an aimed cone for the boss.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Enemy_Move_Apache : Enemy_Move
{
	private IEnumerator Start ()
	{
		SpeedLevelCheck (Lib.Bal._easyApache, Lib.Bal._normalApache, Lib.Bal._hardApache);

		Collider2D _Collider = GetComponent <Collider2D> ();
		_Collider.enabled = false;

		// spawn effect (start)
		SpriteRenderer[] _RendererArray = GetComponentsInChildren <SpriteRenderer> ();
		// The first renderer's colour is the base, and every child sprite is given this single
		// colour during the fade.
		Color _Color = _RendererArray [0].color;

		// When both flags are set, _isMut takes precedence and the boss setup is skipped.
		if (_isMut) 
		{
			_Color.r = 0.76f;
			_Color.g = 0.05f;
			_Color.b = 0.13f;
		} 
		else if (_isBoss) 
		{
			// upsize size
			transform.localScale = (Vector2)transform.localScale * 1.5f;

			_Color.r = 0.9f;
			_Color.g = 0.25f;
			_Color.b = 0.9f;

			GameObject _AuraObject = NGUITools.AddChild (gameObject, Resources.Load <GameObject> ("Prefabs/Enemies/bossAura_Sprite"));
			_AuraObject.transform.localScale = new Vector2 (0.65f, 0.65f);

			// The boss also gets 50 health and 1.2 times the speeds that SpeedLevelCheck set, with
			// the current speeds synced to the new defaults.
			GetComponent <Enemy_Control> ()._health = 50f;

			_defaultMoveSpeed *= 1.2f;
			_currentMoveSpeed = _defaultMoveSpeed;

			_defaultTurnSpeed *= 1.2f;
			_currentTurnSpeed = _defaultTurnSpeed;
		}

		// On the title scene alpha is kept as it is, so the fade loop ends at once if the base
		// colour is already opaque.
		if (SceneManager.GetActiveScene ().buildIndex != Lib.Scn._01Title)
			_Color.a = 0f;

		while (_Color.a < 1f) 
		{
			_Color.a += Time.deltaTime * 1f;

			foreach (SpriteRenderer _R in _RendererArray)
				_R.color = _Color;

			yield return Coroutine.WaitPause;
		}
		// spawn effect (end)

		_isMoving = true;
		// The collider is enabled only after the fade, so a fading enemy cannot be hit.
		_Collider.enabled = true;

		StartCoroutine (CircularMove (0.5f, 1f));

		if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._03ClassicPlay || SceneManager.GetActiveScene ().buildIndex == Lib.Scn._05ChallengePlay || SceneManager.GetActiveScene ().buildIndex == Lib.Scn._11TutorialPlay || SceneManager.GetActiveScene().buildIndex == Lib.Scn._13InvasionPlay) 
		{
			Enemy_Action _EnemyAction = gameObject.AddComponent <Enemy_Action> ();

			if (_isMut) 
			{
				_EnemyAction.StartCoroutine (_EnemyAction.ShootBulletFwd (20f, Lib.Bal._hardApacheBulletsCnt, Lib.Bal._hardApacheReloadTime));
			} 
			else if (_isBoss) 
			{
				_EnemyAction.StartCoroutine (_EnemyAction.ShootConeBulletTwd (20f, Lib.Bal._bossApacheBulletsCnt, Lib.Bal._bossApacheReloadTime));
			} 
			else 
			{
				_EnemyAction.StartCoroutine (_EnemyAction.ShootBulletFwd (20f, 1f, Lib.Bal._apacheReloadTime));
			}
		}
	}
}
