/*
 * Animates one pillar piece by fading its sprite and moving it along the direction from the
 * parent's centre to itself. Showing fades in to full alpha, pulls the piece inward, eases it back
 * out, and snaps it to its start position. Hiding bumps it in and then outward before fading to
 * zero. EnablePillar repeats the hide motion but stops at 0.15 alpha, and DisablePillar repeats
 * the show motion. Movement halts while GameManager._isPause is set, and fades yield
 * Coroutine.WaitPause instead. Only Visualize stops its own earlier routine; nothing here stops
 * Enable and Disable runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pillar_PrimMove : MonoBehaviour
{
	private SpriteRenderer _Renderer;
	private Color _Color;

	private Vector2 _OriginalPos;
	private Vector2 _MoveDir;



	private bool _isVisible = true;
	private IEnumerator _VisualizeRoutine;



	void Awake()
	{
		_Renderer = GetComponent<SpriteRenderer>();
		_Color = _Renderer.color;
	}

	void Start()
	{
		_Color.a = 1f;
		_Renderer.color = _Color;

		// This world position is the rest point every show and DisablePillar snaps back to.
		_OriginalPos = transform.position;
		// The offset is clamped to length 1, so a piece closer than one unit moves less; an offset
		// of 0.5 gives a direction of length 0.5.
		_MoveDir = Vector2.ClampMagnitude(transform.position - transform.parent.position, 1f);
	}





	public void Visualize(bool isVisible)
	{
		if (_isVisible != isVisible)
		{
			if (_VisualizeRoutine != null)
				StopCoroutine(_VisualizeRoutine);
			_VisualizeRoutine = VisualizeSequence(isVisible);
			StartCoroutine(_VisualizeRoutine);
		}
	}
	#region Visualize

	IEnumerator VisualizeSequence(bool isVisible)
	{
		_isVisible = isVisible;

		if (_isVisible)
		{
			while (_Color.a < 1f)
			{
				_Color.a += Time.deltaTime;
				_Renderer.color = _Color;

				yield return Coroutine.WaitPause;
			}
			_Color.a = 1f;
			_Renderer.color = _Color;



			// The piece moves inward for 0.25 s at 10 units per second (2.5 × direction) and
			// outward for 0.05 s at 5 (0.25). The snap below removes the remaining offset.
			float f_timer = 0.3f;
			while (f_timer > 0.05f)
			{
				if (!GameManager._isPause)
				{
					transform.position = (Vector2)transform.position - _MoveDir * Time.fixedDeltaTime * 10f;
					f_timer -= Time.fixedDeltaTime;
				}

				yield return Coroutine.FixedUpdate;
			}

			while (f_timer > 0f)
			{
				if (!GameManager._isPause)
				{
					transform.position = (Vector2)transform.position + _MoveDir * Time.fixedDeltaTime * 5f;
					f_timer -= Time.fixedDeltaTime;
				}

				yield return Coroutine.FixedUpdate;
			}

			transform.position = _OriginalPos;
		}
		else
		{
			float f_timer = 0.3f;
			// The piece moves inward for 0.05 s at 5 (0.25) and outward for 0.25 s at 10 (2.5). It
			// ends about 2.25 × direction outward, with no snap back.
			while (f_timer > 0.25f)
			{
				if (!GameManager._isPause)
				{
					transform.position = (Vector2)transform.position - _MoveDir * Time.fixedDeltaTime * 5f;
					f_timer -= Time.fixedDeltaTime;
				}

				yield return Coroutine.FixedUpdate;
			}

			while (f_timer > 0f)
			{
				if (!GameManager._isPause)
				{
					transform.position = (Vector2)transform.position + _MoveDir * Time.fixedDeltaTime * 10f;
					f_timer -= Time.fixedDeltaTime;
				}

				yield return Coroutine.FixedUpdate;
			}



			while (_Color.a > 0f)
			{
				_Color.a -= Time.deltaTime;
				_Renderer.color = _Color;

				yield return Coroutine.WaitPause;
			}
			_Color.a = 0f;
			_Renderer.color = _Color;
		}

		yield break;
	}

	#endregion





	public void EnablePillar()
	{
		StartCoroutine(EnablePillarSequence());
	}
	#region EnablePillar

	IEnumerator EnablePillarSequence()
	{
		float f_timer = 0.3f;
		while (f_timer > 0.25f)
		{
			if (!GameManager._isPause)
			{
				transform.position = (Vector2)transform.position - _MoveDir * Time.fixedDeltaTime * 5f;
				f_timer -= Time.fixedDeltaTime;
			}

			yield return Coroutine.FixedUpdate;
		}

		while (f_timer > 0f)
		{
			if (!GameManager._isPause)
			{
				transform.position = (Vector2)transform.position + _MoveDir * Time.fixedDeltaTime * 10f;
				f_timer -= Time.fixedDeltaTime;
			}

			yield return Coroutine.FixedUpdate;
		}



		// The fade stops at 0.15 so the piece stays faintly visible while the pillar is active.
		while (_Color.a > 0.15f)
		{
			_Color.a -= Time.deltaTime;
			_Renderer.color = _Color;

			yield return Coroutine.WaitPause;
		}
		_Color.a = 0.15f;
		_Renderer.color = _Color;

		yield break;
	}

	#endregion





	public void DisablePillar()
	{
		StartCoroutine(DisablePillarSequence());
	}
	#region DisablePillar

	IEnumerator DisablePillarSequence()
	{
		// The fade-in starts from the current alpha, such as 0.15 after EnablePillar.
		while (_Color.a < 1f)
		{
			_Color.a += Time.deltaTime;
			_Renderer.color = _Color;

			yield return Coroutine.WaitPause;
		}
		_Color.a = 1f;
		_Renderer.color = _Color;



		float f_timer = 0.3f;
		while (f_timer > 0.05f)
		{
			if (!GameManager._isPause)
			{
				transform.position = (Vector2)transform.position - _MoveDir * Time.fixedDeltaTime * 10f;
				f_timer -= Time.fixedDeltaTime;
			}

			yield return Coroutine.FixedUpdate;
		}

		while (f_timer > 0f)
		{
			if (!GameManager._isPause)
			{
				transform.position = (Vector2)transform.position + _MoveDir * Time.fixedDeltaTime * 5f;
				f_timer -= Time.fixedDeltaTime;
			}

			yield return Coroutine.FixedUpdate;
		}

		transform.position = _OriginalPos;

		yield break;
	}

	#endregion
}
