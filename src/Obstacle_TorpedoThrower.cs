/*
 * Places a turret that faces the world origin, fades in its sprites, and then repeatedly sweeps
 * and fires torpedo prefabs at the player. InstantiatePawn alternates between two phases. In the
 * sweep phase it rotates back and forth for a random 1 to 5 s reload, reversing when a wall is
 * within 5 units ahead. In the aim phase it tracks the player and fires only when its ray reaches
 * the player unblocked. It waits until that torpedo is gone before reloading. In the Section3
 * scene, firing waits for a mission to start and stops when the mission ends, after which the
 * thrower fades out and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

public class Obstacle_TorpedoThrower : MonoBehaviour
{
	GameObject _Pawn;



	IEnumerator Start()
    {
		_Pawn = Resources.Load<GameObject>("Prefabs/Enemies/Projectiles/enemyProjectile2D_02_torpedo");

		Vector2 _toOrigin = (- transform.position).normalized;
		// The subtraction of 90 makes local up point along the vector. For example, at (0,5) the
		// vector is (0,-1), atan2 gives -90, the result is -180, and up then points down toward
		// the origin.
		float _rotation = Mathf.Atan2(_toOrigin.y, _toOrigin.x) * Mathf.Rad2Deg - 90f;
		transform.rotation = Quaternion.Euler(0f, 0f, _rotation);



		SpriteRenderer[] _RendererArray = GetComponentsInChildren<SpriteRenderer>();
		// Every child renderer gets the first renderer's colour, so at least one SpriteRenderer
		// child must exist.
		Color _Color = _RendererArray[0].color;
		_Color.a = 0f;

		while (_Color.a < 1f)
        {
			_Color.a += Time.deltaTime * 1f;

			foreach (SpriteRenderer renderer in _RendererArray)
            {
				renderer.color = _Color;
            }

			yield return Coroutine.WaitPause;
        }

		if (SceneManager.GetActiveScene().buildIndex == (int)Util.Scene.Section3 && !ChallengeManager_Mission.InMission)
		{
			yield return new WaitUntil(() => ChallengeManager_Mission.InMission);
		}

		StartCoroutine(InstantiatePawn());

		if (SceneManager.GetActiveScene().buildIndex == (int)Util.Scene.Section3 && ChallengeManager_Mission.InMission)
		{
			yield return new WaitWhile(() => ChallengeManager_Mission.InMission);
			StartCoroutine(Disappear());
		}

		yield break;
	}


	
	IEnumerator InstantiatePawn()
	{
		GameObject _PawnClone;

		float _rotation = transform.eulerAngles.z;
		// Blocks as well as walls stop the ray, so a block between turret and player prevents a
		// shot.
		int _layerMask = (int)Util.Layer.Wall | (int)Util.Layer.Block;
		int _direction = Util.Other.RandomSign;
		float _reloadTime = Random.Range(1f, 5f);

		yield return Coroutine.WaitForSecondsInPlay(2f);

		while (GameManager.Instance._Player)
		{
			// Once the mission ends the firing loop exits; Start's WaitWhile then runs Disappear.
			if (SceneManager.GetActiveScene().buildIndex == (int)Util.Scene.Section3 && !ChallengeManager_Mission.InMission)
			{
				yield break;
			}

			while (_reloadTime > 0)
			{
				_rotation += 10f * _direction * Time.fixedDeltaTime;
				transform.rotation = Quaternion.Euler(0f, 0f, _rotation);

				Vector2 _upDirection = transform.TransformDirection(Vector2.up);

				RaycastHit2D _Hit = Physics2D.Raycast(transform.position, _upDirection, 100f, _layerMask);
				if (_Hit.collider)
				{
					if (_Hit.collider.CompareTag("Wall"))
					{
						if (Vector2.Distance(transform.position, _Hit.point) < 5f)
						{
							_direction = - _direction;
						}
					}
				}

				_reloadTime -= Time.deltaTime;

				yield return Coroutine.WaitPause;
			}

			while (_reloadTime <= 0)
			{
				Vector2 _Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
				_rotation = Mathf.Atan2(_Point.y, _Point.x) * Mathf.Rad2Deg - 90f;
				transform.rotation = Quaternion.Euler(0f, 0f, _rotation);

				Vector2 _upDirection = transform.TransformDirection(Vector2.up);

				RaycastHit2D _Hit = Physics2D.Raycast(transform.position, _upDirection, 100f, _layerMask);
				if (_Hit.collider)
				{
					if (_Hit.collider.CompareTag("Player"))
					{
						_PawnClone = Instantiate(_Pawn, (Vector2)transform.position + _upDirection * 1.5f, transform.rotation);
						// Only one torpedo from this thrower is alive at a time.
						yield return new WaitUntil(() => _PawnClone == null);

						// The new reload sends the outer loop back to the sweep phase.
						_reloadTime = Random.Range(1f, 5f);
					}
				}

				yield return Coroutine.WaitPause;
			}

			yield return null;
		}

		yield break;
	}

	IEnumerator Disappear()
    {
		SpriteRenderer[] _RendererArray = GetComponentsInChildren<SpriteRenderer>();
		Color _Color = _RendererArray[0].color;

		while (_Color.a > 0f)
		{
			_Color.a -= Time.deltaTime * 1f;

			foreach (SpriteRenderer renderer in _RendererArray)
			{
				renderer.color = _Color;
			}

			yield return Coroutine.WaitPause;
		}

		Destroy(gameObject);

		yield break;
	}
}
