using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rock worm's tail: builds its segments and drags them along the head's path. Segment i sits
/// where the head was (i + 1) * _tailDistance physics steps ago, turned towards the one in front.
/// A lost segment grows back at the end every few seconds; the tail goes with the head.
/// </summary>
public class Enemy_RockWormBody : MonoBehaviour
{
	/// <summary>
	/// Recorded steps between segments; the 1.5 times larger boss sets 30.
	/// </summary>
	public int _tailDistance = 20;

	private class Tail
	{
		public Rigidbody2D _Rigidbody;
		public SpriteRenderer[] _RendererArray;
	}

	private GameObject _TailPrefab;
	private List<Tail> _TailList = new List<Tail>();
	private List<Vector2> _PositionList = new List<Vector2>();

	private SpriteRenderer _Renderer;
	private float _headScale;
	private Vector3 _TailScale;

	private void Awake ()
	{
		_TailPrefab = Resources.Load<GameObject> (Lib.Dir._rockWormTail);
		_TailScale = _TailPrefab.transform.localScale;
		_Renderer = GetComponentInChildren<SpriteRenderer> ();
		// The head's own scale, before the boss enlarges it.
		_headScale = transform.localScale.x;
	}

	private void Start ()
	{
		StartCoroutine (TailGenerator ());
	}

	/// <summary>
	/// All segments at once, then one more every _rockWormTailRegenerateTime of play while some
	/// are missing.
	/// </summary>
	private IEnumerator TailGenerator ()
	{
		for (int i = 0; i < Lib.Bal._rockWormTailCnt; i++)
		{
			AddTail ();
		}

		WaitUntil WaitLost = new WaitUntil (() => _TailList.Count < Lib.Bal._rockWormTailCnt);

		while (true)
		{
			yield return WaitLost;
			yield return StartCoroutine (Coroutine.WaitForSecondsInPlay (Lib.Bal._rockWormTailRegenerateTime));

			if (_TailList.Count < Lib.Bal._rockWormTailCnt)
				AddTail ();
		}
	}

	/// <summary>
	/// The segment joins the head's container (the enemy storage, or the title's enemy container)
	/// at the end of the tail.
	/// </summary>
	private void AddTail ()
	{
		Vector2 _Position = TailPos (_TailList.Count);
		GameObject _TailObject = Instantiate (_TailPrefab, _Position, transform.rotation);
		_TailObject.transform.parent = transform.parent;

		Tail _Tail = new Tail ();
		_Tail._Rigidbody = _TailObject.GetComponent<Rigidbody2D> ();
		_Tail._RendererArray = _TailObject.GetComponentsInChildren<SpriteRenderer> ();
		_TailList.Add (_Tail);
	}

	/// <summary>
	/// Before the history is long enough a segment waits at the oldest recorded position.
	/// </summary>
	private Vector2 TailPos (int index)
	{
		if (_PositionList.Count == 0)
			return transform.position;

		int _step = Mathf.Clamp ((index + 1) * _tailDistance - 1, 0, _PositionList.Count - 1);
		return _PositionList [_step];
	}

	/// <summary>
	/// The segments take the head's colour (its mutant or boss tint and its fade-in) and its
	/// enlargement.
	/// </summary>
	private void Update ()
	{
		_TailList.RemoveAll (_Tail => _Tail._Rigidbody == null);

		foreach (Tail _Tail in _TailList)
		{
			foreach (SpriteRenderer _TailRenderer in _Tail._RendererArray)
			{
				_TailRenderer.color = _Renderer.color;
			}
			_Tail._Rigidbody.transform.localScale = _TailScale * (transform.localScale.x / _headScale);
		}
	}

	private void FixedUpdate ()
	{
		if (!GameManager._isPause)
		{
			_TailList.RemoveAll (_Tail => _Tail._Rigidbody == null);

			_PositionList.Insert (0, transform.position);
			int _maxCount = _tailDistance * (int)Lib.Bal._rockWormTailCnt;
			if (_PositionList.Count > _maxCount)
				_PositionList.RemoveRange (_maxCount, _PositionList.Count - _maxCount);

			Vector2 _Front = transform.position;
			for (int i = 0; i < _TailList.Count; i++)
			{
				Vector2 _Position = TailPos (i);
				_TailList [i]._Rigidbody.MovePosition (_Position);

				Vector2 _Point = _Front - _Position;
				if (_Point != Vector2.zero)
					_TailList [i]._Rigidbody.rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90f;

				_Front = _Position;
			}
		}
	}

	private void OnDestroy ()
	{
		foreach (Tail _Tail in _TailList)
		{
			if (_Tail._Rigidbody != null)
				Destroy (_Tail._Rigidbody.gameObject);
		}
	}
}
