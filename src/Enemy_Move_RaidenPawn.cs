/*
 * Runs the pawn that a Raiden releases. It fades its sprites and a red aim line in together,
 * enables its collider once opaque, and removes itself when it touches a wall or enters the
 * player. Start launches DrawRay before the sprite fade, so both fades run at the same time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Enemy_Move_RaidenPawn : Enemy_Move
{
	IEnumerator Start () 
	{
		// Override enemy speed based on level progress
		SpeedLevelCheck(Lib.Bal._easyRaidenPawn, Lib.Bal._normalRaidenPawn, Lib.Bal._hardRaidenPawn);
		
		StartCoroutine(DrawRay());
		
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
			GetComponent<Enemy_Control>()._health = 50;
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
	}

	IEnumerator DrawRay()
	{
		LineRenderer _Line = GetComponent<LineRenderer>();
		_Line.sortingLayerName = "Env";
		_Line.sortingOrder = 1;
		// The line runs from one unit ahead of the pawn to the first wall hit within 100 units
		// along its facing; with no hit the end point keeps its existing value. Both points are
		// set once, at spawn.
		_Line.SetPosition(0, transform.position + transform.TransformDirection(Vector2.up));
		RaycastHit2D _Hit = Physics2D.Raycast(transform.position + transform.TransformDirection(Vector2.up), transform.TransformDirection(Vector2.up), 100f, Lib.Layer._wallLayer);
		if (_Hit.collider != null)
			_Line.SetPosition(1, _Hit.point);
		
		Color _Color = Color.red;
		_Color.a = 0;
		while (_Color.a < 1)
		{
			_Color.a += Time.deltaTime * 1f;
			_Line.startColor = _Color;
			_Line.endColor = _Color;
			yield return Coroutine.WaitPause;
		}
	}
	
	void OnCollisionStay2D(Collision2D collider)
	{
		// OnCollisionStay2D fires every physics step while contact lasts, so a pawn still
		// overlapping a wall is removed on the first such step.
		if (collider.gameObject.CompareTag ("Wall"))
		{
			// Kill raiden pawn if it's stuck inside wall
			GetComponent < Enemy_Control > ().EnemyClean ();
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.CompareTag ("Player"))
		{
			// kill raiden pawn if hits the player
			GetComponent < Enemy_Control > ().EnemyDestroy ();
		}
	}
}
