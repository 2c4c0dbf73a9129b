/*
 * Controls a pillar built from child Pillar_PrimMove pieces and a circle collider. Visualize shows
 * or hides the whole pillar by forwarding to each piece and growing or shrinking the collider
 * radius at 0.5 units per second of unpaused fixed time. FadeOut sets _isActive, tells the pieces
 * to enable, and shrinks the collider to 0.1 before disabling it. FadeIn undoes this only when
 * _isActive is set. Each kind of call keeps its own routine handle, so a new call stops the
 * previous one of that kind.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pillar_Control : MonoBehaviour
{
	public bool _isActive;



	private CircleCollider2D _Collider;

	private float _originalColliderRadius;

	private List<Pillar_PrimMove> _PrimList = new List<Pillar_PrimMove>();



	private bool _isVisible = true;

	private IEnumerator _visualizeRoutine;

	private IEnumerator _fadeRoutine;



	void Awake()
	{
		Pillar_PrimMove[] pillarChildComponents = GetComponentsInChildren<Pillar_PrimMove>();

		foreach (Pillar_PrimMove child in pillarChildComponents)
		{
			_PrimList.Add(child);
		}

		_Collider = GetComponent<CircleCollider2D>();
		// The radius read here is the target that every regrow returns to.
		_originalColliderRadius = _Collider.radius;
	}





	public void Visualize(bool isVisible)
	{
		// A call with the current value is ignored. _isVisible only changes when the sequence
		// starts.
		if (_isVisible != isVisible)
		{
			if (_visualizeRoutine != null)
				StopCoroutine(_visualizeRoutine);
			_visualizeRoutine = VisualizeSequence(isVisible);
			StartCoroutine(_visualizeRoutine);
		}
	}
	#region Visualize

	IEnumerator VisualizeSequence(bool isVisible)
	{
		_isVisible = isVisible;

		if (_isVisible)
		{
			foreach (Pillar_PrimMove prim in _PrimList)
			{
				prim.Visualize(_isVisible);
			}

			_Collider.enabled = true;
			while (_Collider.radius < _originalColliderRadius)
			{
				if (!GameManager._isPause)
				{
					_Collider.radius += Time.fixedDeltaTime * 0.5f;
				}

				yield return Coroutine.FixedUpdate;
			}
			_Collider.radius = _originalColliderRadius;
		}
		else
		{
			foreach (Pillar_PrimMove prim in _PrimList)
			{
				prim.Visualize(_isVisible);
			}

			// The radius shrinks to 0.1 rather than zero; for example, a radius of 1 takes 1.8 s
			// of unpaused time.
			while (_Collider.radius > 0.1f)
			{
				if (!GameManager._isPause)
				{
					_Collider.radius -= Time.fixedDeltaTime * 0.5f;
				}

				yield return Coroutine.FixedUpdate;
			}
			_Collider.enabled = false;
		}

		yield break;
	}

	#endregion





	public void FadeOut()
	{
		if (_fadeRoutine != null)
			StopCoroutine(_fadeRoutine);
		_fadeRoutine = FadeOutSequence();
		StartCoroutine(_fadeRoutine);
	}
	#region FadeOut

	IEnumerator FadeOutSequence()
	{
		_isActive = true;

		AudioManager.Instance.PlayClip((int)Audio.Section3_Cube_FadeOut);

		// The pieces start moving 0.1 s after the sound.
		yield return Coroutine.WaitForSecondsInPlay(0.1f);

		foreach (Pillar_PrimMove prim in _PrimList)
		{
			prim.EnablePillar();
		}

		while (_Collider.radius > 0.1f)
		{
			if (!GameManager._isPause)
			{
				_Collider.radius -= Time.fixedDeltaTime * 0.5f;
			}

			yield return Coroutine.FixedUpdate;
		}
		_Collider.enabled = false;

		yield break;
	}

	#endregion





	public void FadeIn()
	{
		// If _isActive is false, the new sequence does nothing beyond ending at once.
		if (_isActive && _fadeRoutine != null)
			StopCoroutine(_fadeRoutine);
		_fadeRoutine = FadeInSequence();
		StartCoroutine(_fadeRoutine);
	}
	#region FadeIn

	IEnumerator FadeInSequence()
	{
		if (_isActive)
		{
			_isActive = false;

			AudioManager.Instance.PlayClip((int)Audio.Section3_Cube_FadeIn);

			foreach (Pillar_PrimMove prim in _PrimList)
			{
				prim.DisablePillar();
			}

			_Collider.enabled = true;
			while (_Collider.radius < _originalColliderRadius)
			{
				if (!GameManager._isPause)
				{
					_Collider.radius += Time.fixedDeltaTime * 0.5f;
				}

				yield return Coroutine.FixedUpdate;
			}
			_Collider.radius = _originalColliderRadius;
		}

		yield break;
	}

	#endregion

}
