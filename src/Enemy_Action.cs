/*
 * Enemy firing patterns, each written as a coroutine that a caller starts on this component. Each
 * pattern waits one reloadTime, then loops for as long as GameManager.Instance._Player tests true.
 * Most patterns cast a 2D ray against a mask built from Lib.Layer values and fire only when the
 * first hit qualifies; otherwise they yield Coroutine.WaitPause and check again. Shots are spawned
 * through Util.CreateObject.EnemyProjectile at this transform's position with a Z rotation. Counts
 * are floats compared with int indices, so a count of 2.5 fires three shots.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Action : MonoBehaviour
{
	/// <summary>
	/// Fires missiles (true as the first EnemyProjectile argument) aimed at the player. The ray
	/// always reaches 100 units and fires only if the first collider it hits is tagged Player, so a
	/// wall in between blocks the shot. With more than one missile, each one is re-aimed and they
	/// are spaced one second apart.
	/// </summary>
	public IEnumerator ShootMissile (float reloadTime, float missilesCnt) 
	{
		int _layerMask = Lib.Layer._subPlayerLayer | Lib.Layer._wallLayer;

		yield return Coroutine.WaitForSecondsInPlay (reloadTime);

		while (GameManager.Instance._Player)
		{
			Vector2 _Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;

			RaycastHit2D _Hit = Physics2D.Raycast (transform.position, _Point, 100f, _layerMask);

			if (_Hit.collider && _Hit.collider.CompareTag ("Player"))
			{
				// targeted shoot (start)
				float _rotation;

				if (missilesCnt > 1) 
				{
					for (int i=0; i<missilesCnt; i++) 
					{
						// The one-second waits let the player be destroyed mid-burst, so this ends
						// the coroutine instead of reading a destroyed transform.
						if (GameManager.Instance._Player == false) 
						{
							yield break;
						}
						_Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
						// Atan2 measures from +X, and subtracting 90 turns that into a Z rotation
						// whose local up faces the player. For example, a player straight above
						// gives 90 - 90 = 0.
						_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90f;

						Util.CreateObject.EnemyProjectile (true, transform.position, Quaternion.Euler (0f, 0f, _rotation));

						yield return Coroutine.WaitForSecondsInPlay (1f);
					}

				} 
				else 
				{
					_Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
					_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90f;

					Util.CreateObject.EnemyProjectile (true, transform.position, Quaternion.Euler (0f, 0f, _rotation));
				}
				// targeted shoot (end)

				yield return Coroutine.WaitForSecondsInPlay (reloadTime);
			}

			// Yielded on every pass, including after a shot and reload, so a missed ray never
			// loops again within the same frame.
			yield return Coroutine.WaitPause;
		}
	}

	/// <summary>
	/// Fires a spread along this enemy's own facing rather than at the player. The ray follows
	/// local up for distance units, and any first hit not tagged Wall (player or bomb layer)
	/// triggers the spread.
	/// </summary>
	public IEnumerator ShootBulletFwd(float distance, float bulletsCnt, float reloadTime)
	{
		int _layerMask = Lib.Layer._subPlayerLayer | Lib.Layer._wallLayer | Lib.Layer._bombLayer;

		yield return Coroutine.WaitForSecondsInPlay (reloadTime);

		while (GameManager.Instance._Player)
		{
			Vector2 _Point = transform.TransformDirection (Vector2.up);

			RaycastHit2D _Hit = Physics2D.Raycast (transform.position, _Point, distance, _layerMask);

			if (_Hit.collider && !_Hit.collider.CompareTag ("Wall"))
			{
				// circular shoot (start)
				float _anglePerBullet = 1f;

				for (int a=0; a<bulletsCnt; a++) 
				{
					// The Z offset is -(n-1)*7.5 + a*15 degrees, which centres the fan on the
					// facing with 15 degrees between bullets. For n = 3 the offsets are -15, 0 and
					// 15. Only Z changes, because the offset vector is added to the full
					// eulerAngles.
					Util.CreateObject.EnemyProjectile (false, transform.position, Quaternion.Euler (transform.eulerAngles + new Vector3 (0f, 0f, (bulletsCnt - 1) * (-(_anglePerBullet * 7.5f)) + a * (_anglePerBullet * 15f))));
				}
				// circular shoot (end)

				yield return Coroutine.WaitForSecondsInPlay (reloadTime);
			}

			yield return Coroutine.WaitPause;
		}
	}

	/// <summary>
	/// Fires the same fan as ShootBulletFwd, but centred on the direction to the player. It fires
	/// only when the first hit within distance is tagged Player.
	/// </summary>
	public IEnumerator ShootConeBulletTwd(float distance, float bulletsCnt, float reloadTime)
	{
		int _layerMask = Lib.Layer._subPlayerLayer | Lib.Layer._wallLayer;

		yield return Coroutine.WaitForSecondsInPlay (reloadTime);

		while (GameManager.Instance._Player)
		{
			Vector2 _Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;

			RaycastHit2D _Hit = Physics2D.Raycast (transform.position, _Point, distance, _layerMask);

			if (_Hit.collider && _Hit.collider.CompareTag ("Player"))
			{
				// targeted cone shoot (start)
				float _anglePerBullet = 1f;

				for (int a=0; a<bulletsCnt; a++) 
				{
					_Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
					float _rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90f;
					// The aim angle is recomputed for each bullet, but no wait happens between
					// bullets, so all of them share one angle. For n = 2 the bullets go 7.5
					// degrees either side of it.
					Util.CreateObject.EnemyProjectile (false, transform.position, Quaternion.Euler (0f, 0f, _rotation + (bulletsCnt - 1) * (-(_anglePerBullet * 7.5f)) + a * (_anglePerBullet * 15f)));
				}
				// targeted cone shoot (end)

				yield return Coroutine.WaitForSecondsInPlay (reloadTime);
			}

			yield return Coroutine.WaitPause;
		}
	}

	/// <summary>
	/// Works like ShootMissile, but fires bullets, uses a caller-set ray distance and spaces shots
	/// within a burst 0.1 seconds apart.
	/// </summary>
	public IEnumerator ShootBulletTwd (float distance, float bulletsCnt, float reloadTime) 
	{
		int _layerMask = Lib.Layer._subPlayerLayer | Lib.Layer._wallLayer;

		yield return Coroutine.WaitForSecondsInPlay (reloadTime);

		while (GameManager.Instance._Player)
		{
			Vector2 _Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;

			RaycastHit2D _Hit = Physics2D.Raycast (transform.position, _Point, distance, _layerMask);

			if (_Hit.collider && _Hit.collider.CompareTag ("Player"))
			{
				// targeted shoot (start)
				float _rotation;

				if (bulletsCnt > 1) 
				{
					for (int i=0; i<bulletsCnt; i++) 
					{
						// The 0.1 s waits can outlive the player, so this exits before its
						// transform is read.
						if (GameManager.Instance._Player == false) 
						{
							yield break;
						}
						_Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
						_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90f;

						Util.CreateObject.EnemyProjectile (false, transform.position, Quaternion.Euler (0f, 0f, _rotation));

						yield return Coroutine.WaitForSecondsInPlay (0.1f);
					}

				} 
				else 
				{
					_Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
					_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90f;

					Util.CreateObject.EnemyProjectile (false, transform.position, Quaternion.Euler (0f, 0f, _rotation));
				}
				// targeted shoot (end)

				yield return Coroutine.WaitForSecondsInPlay (reloadTime);
			}

			yield return Coroutine.WaitPause;
		}
	}

	/// <summary>
	/// Fires a full ring every reloadTime with no line-of-sight check.
	/// </summary>
	public IEnumerator ShootBulletsCircular(float bulletsCnt, float reloadTime)
	{
		yield return Coroutine.WaitForSecondsInPlay (reloadTime);

		while (GameManager.Instance._Player)
		{
			// circular shoot (start)
			float _degreePerBullet = 360f / bulletsCnt;
			float _rotation = 0f;

			for (int a=0; a<bulletsCnt; a++) 
			{
				// The angle is stepped before the first shot, so the angles start at one step
				// rather than zero. For 4 bullets they are 90, 180, 270 and 360.
				_rotation += _degreePerBullet;

				Util.CreateObject.EnemyProjectile (false, transform.position, Quaternion.Euler (0f, 0f, _rotation));
			}
			// circular shoot (end)

			yield return Coroutine.WaitForSecondsInPlay (reloadTime);
		}
	}

	/// <summary>
	/// Chooses a pattern on each pass. With the player in sight, it fires two aimed bursts of
	/// bulletsCnt bullets, 0.1 s apart, with a 1 s gap after each burst. Otherwise it fires a slow
	/// ring of bulletsCnt * 2 bullets, one every 0.1 s. Either branch then waits reloadTime.
	/// </summary>
	public IEnumerator ShootBulletsTwdOrCircular(float distance, float bulletsCnt, float reloadTime)
	{
		int _layerMask = Lib.Layer._subPlayerLayer | Lib.Layer._wallLayer;

		yield return Coroutine.WaitForSecondsInPlay (reloadTime);

		while (GameManager.Instance._Player)
		{
			Vector2 _Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;

			RaycastHit2D _Hit = Physics2D.Raycast (transform.position, _Point, distance, _layerMask);

			if (_Hit.collider && _Hit.collider.CompareTag ("Player"))
			{
				// targeted shoot (start)
				float _rotation;

				for (int bat=0; bat<2; bat++) 
				{
					for (int i=0; i<bulletsCnt; i++) 
					{
						if (GameManager.Instance._Player == false) 
						{
							yield break;
						}
						_Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
						_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90f;

						Util.CreateObject.EnemyProjectile (false, transform.position, Quaternion.Euler (0f, 0f, _rotation));

						yield return Coroutine.WaitForSecondsInPlay (0.1f);
					}

					yield return Coroutine.WaitForSecondsInPlay (1f);
				}
				// targeted shoot (end)

				yield return Coroutine.WaitForSecondsInPlay (reloadTime);

			} 
			else 
			{
				// circular shoot (start)
				float _rotation = 0f;

				for (int a=0; a<bulletsCnt * 2; a++) 
				{
					// Each step is 360 / (2n) degrees, so n = 3 gives six bullets at 60, 120, 180,
					// 240, 300 and 360.
					_rotation += 360f / (bulletsCnt * 2);

					Util.CreateObject.EnemyProjectile (false, transform.position, Quaternion.Euler (0f, 0f, _rotation));

					yield return Coroutine.WaitForSecondsInPlay (0.1f);
				}
				// circular shoot (end)
				yield return Coroutine.WaitForSecondsInPlay (reloadTime);
			}

			yield return Coroutine.WaitPause;
		}
	}
}
