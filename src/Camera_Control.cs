/*
 * Each physics step, eases the camera toward the player with SmoothDamp at a fixed z of -50, and
 * holds it still while the game is paused or no player exists.
 */
using UnityEngine;

public class Camera_Control : MonoBehaviour 
{
	public float _dampTime = 0.33f;	// smooth value
	private Vector3 _Velocity = Vector3.zero;
	private Vector3 _Target;


	private void FixedUpdate()
	{
		CameraMove();
	}

	private void CameraMove()
	{
		// ---------- Choose Target ----------
		if(GameManager.Instance._Player && !GameManager._isPause)
		{
			_Target = GameManager.Instance._Player.transform.position;
			_Target.z = -50;
			transform.position = Vector3.SmoothDamp(transform.position, _Target, ref _Velocity, _dampTime);
		}
	}
}
