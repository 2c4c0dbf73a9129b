/*
 * Plays an enemy destruction effect. EnemyDestroy plays a sound, emits one particle sized by
 * scale, then deactivates the object after two waits. OnDisable stops that sequence and restores
 * the particle start size to 1 and the position to the origin.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Destroy : MonoBehaviour 
{
	private ParticleSystem _Particle;

	private void Awake () 
	{
		_Particle = GetComponent <ParticleSystem> ();
	}

	public void EnemyDestroy (float scale)
	{
		StartCoroutine (EnemyDestroySequence (scale));
	}

	private IEnumerator EnemyDestroySequence (float scale) 
	{
		AudioManager.Instance.PlayClip (Lib.Aud._enemyDestroyIndex, Lib.Aud._enemyDestroy);

		ParticleSystem.MainModule main = _Particle.main;
		main.startSize = scale;

		_Particle.Emit (1);

		yield return Coroutine.QuarterSecond;
		yield return Coroutine.TenthASecond;

		gameObject.SetActive (false);
	}

	private void OnDisable ()
	{
		StopAllCoroutines ();

		ParticleSystem.MainModule main = _Particle.main;
		main.startSize = 1f;

		transform.position = Vector2.zero;
	}
}
