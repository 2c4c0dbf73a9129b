/*
 * Runs a carrier enemy that fades in, turns through the inherited CircularMove(1.5f, 3f) in every
 * scene, and keeps releasing pawns. InstantiatePawn first releases two pawns 0.5 s apart. After
 * that it spawns one at a time, holding while _pawnCnt is eight or more and then waiting a
 * regeneration delay. Each pawn keeps _pawnCnt current itself, raising it in its Start and
 * lowering it in OnDestroy. In the four play scenes a boss carrier also gets an added Enemy_Action
 * that shoots.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Enemy_Move_Carrier : Enemy_Move
{
	/// <summary>
	/// Live pawn count. Only the pawns change it; InstantiatePawn reads it as its cap.
	/// </summary>
	[HideInInspector] public int
		_pawnCnt;

	private IEnumerator Start ()
	{
		SpeedLevelCheck (Lib.Bal._easyCarrier, Lib.Bal._normalCarrier, Lib.Bal._hardCarrier);
		Collider2D _Collider = this.GetComponent<Collider2D> ();
		_Collider.enabled = false;
		SpriteRenderer[] _RendererArray = this.GetComponentsInChildren<SpriteRenderer> ();
		Color _Color = _RendererArray [0].color;
		if (_isMut) {
			_Color.r = 0.76f;
			_Color.g = 0.05f;
			_Color.b = 0.13f;
		} else if (_isBoss) {
			this.transform.localScale = (Vector2)this.transform.localScale * 1.5f;
			_Color.r = 0.9f;
			_Color.g = 0.25f;
			_Color.b = 0.9f;
			GameObject _Aura = NGUITools.AddChild (this.gameObject, Resources.Load<GameObject> ("Prefabs/Enemies/bossAura_Sprite"));
			_Aura.transform.localScale = new Vector2 (0.55f, 0.55f);
			this.GetComponent<Enemy_Control> ()._health = 90;
		}
		if (SceneManager.GetActiveScene ().buildIndex != Lib.Scn._01Title) {
			_Color.a = 0;
		}
		while (_Color.a < 1f) {
			_Color.a += Time.deltaTime * 1f;
			foreach (SpriteRenderer i_Renderer in _RendererArray) {
				i_Renderer.color = _Color;
			}
			yield return Coroutine.WaitPause;
		}
		_isMoving = true;
		_Collider.enabled = true;
		StartCoroutine (InstantiatePawn ());
		// This turning runs in every scene, unlike the shooting below, which is limited to the
		// play scenes.
		StartCoroutine (CircularMove (1.5f, 3f));

		if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._03ClassicPlay ||
		    SceneManager.GetActiveScene ().buildIndex == Lib.Scn._05ChallengePlay ||
		    SceneManager.GetActiveScene ().buildIndex == Lib.Scn._11TutorialPlay ||
		    SceneManager.GetActiveScene ().buildIndex == Lib.Scn._13InvasionPlay) {
			if (_isBoss) {
				Enemy_Action _Action =	gameObject.AddComponent<Enemy_Action> ();
				_Action.StartCoroutine (_Action.ShootBulletsTwdOrCircular (15, Lib.Bal._bossCarrierBulletsCnt, Lib.Bal._bossCarrierReloadTime));
			}
		}
		yield break;
	}

	private IEnumerator InstantiatePawn ()
	{
		GameObject _Pawn = Resources.Load ("Prefabs/Enemies/Pawns/enemy2D_carrierPawn") as GameObject;
		for (int i = 0; i < 2; i++) {
			GameObject _PawnClone = Instantiate (_Pawn);
			Enemy_Move_CarrierPawn _PawnCloneScript = _PawnClone.GetComponent<Enemy_Move_CarrierPawn> ();
			// The flags and carrier link are set right after Instantiate, before the pawn's Start
			// runs, so its Start sees them.
			_PawnCloneScript._isMut = _isMut;
			_PawnCloneScript._isBoss = _isBoss;
			_PawnCloneScript._Carrier = this;
			yield return StartCoroutine (Coroutine.WaitForSecondsInPlay (0.5f));
		}
		while (true) {
			GameObject _PawnClone = Instantiate (_Pawn);
			Enemy_Move_CarrierPawn _PawnCloneScript = _PawnClone.GetComponent<Enemy_Move_CarrierPawn> ();
			_PawnCloneScript._isMut = _isMut;
			_PawnCloneScript._isBoss = _isBoss;
			_PawnCloneScript._Carrier = this;
			// The pawn is created before this check. So when one of eight pawns dies, the next
			// spawn comes after the regeneration delay and brings the count back to eight.
			yield return new WaitUntil (() => _pawnCnt < 8);
			yield return StartCoroutine (Coroutine.WaitForSecondsInPlay (Lib.Bal._carrierPawnRegenerateTime));
		}
	}
}
