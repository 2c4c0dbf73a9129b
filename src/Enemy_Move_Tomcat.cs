/*
 * Sets up a Tomcat enemy that fades in with its collider off, then moves. In the scenes checked
 * below, the mutant gets a snap-to-player attack and the boss gets random sharp turns. The boss
 * moves 1.5 times faster but keeps its turn speed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Enemy_Move_Tomcat : Enemy_Move
{
	IEnumerator Start ()
	{
		// Override enemy speed based on level progress
		SpeedLevelCheck(Lib.Bal._easyTomcat, Lib.Bal._normalTomcat, Lib.Bal._hardTomcat);
		
		Collider2D _Collider = GetComponent<Collider2D> ();
		_Collider.enabled = false;
		
		SpriteRenderer[] _RendererArray = GetComponentsInChildren<SpriteRenderer>();
		Color _Color = _RendererArray[0].color;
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

			GetComponent<Enemy_Control>()._health = 50;
			// Increase speed
			_defaultMoveSpeed = _defaultMoveSpeed * 1.5f;
			_currentMoveSpeed = _defaultMoveSpeed;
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

		// Start special attacks only in selected levels
		if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._03ClassicPlay || SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay
                                                          || SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay || SceneManager.GetActiveScene().buildIndex == Lib.Scn._13InvasionPlay)
		{
			if (_isMut)
			{
				StartCoroutine(InstantAttack());
			}
			else if (_isBoss)
			{
				StartCoroutine(InstantTurn());
			}
		}
	}

	IEnumerator InstantAttack()
	{
		while (GameManager.Instance._Player)
		{
			// Looks 20 units ahead on the sub-player layer only; after a hit it waits a second,
			// checks the player again, snaps to face them and pauses three seconds. Without a hit
			// it checks again next frame.
			RaycastHit2D _Hit = Physics2D.Raycast(transform.position + transform.TransformDirection(Vector2.up), transform.TransformDirection(Vector2.up), 20f, Lib.Layer._subPlayerLayer);
			if (_Hit.collider != null)
			{
				yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(1f));
				if (GameManager.Instance._Player)
				{
					// The vector points from the player to the Tomcat, so adding 90 degrees to its
					// angle turns the local up axis toward the player.
					_Point = (transform.position - GameManager.Instance._Player.transform.position);
					float _rotation = Mathf.Atan2(_Point.y, _Point.x) * 57.29578f + 90;
					_Rigidbody.rotation = _rotation;
					yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(3f));
				}
			}
			yield return null;
		}
	}

	IEnumerator InstantTurn()
	{
		while (true)
		{
			// Every three seconds the rotation jumps by a random amount between -90 and 90
			// degrees; the loop has no exit condition.
			_Rigidbody.rotation += Random.Range(-1f, 1f) * 90f;
			yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(3f));
		}
	}
}
