/*
 * Animates a laser blast sprite. It starts hidden at zero scale and grows to full size when
 * V_BlastOn is called. It then jitters in size while b_isActive stays true, and shrinks back to
 * zero once another caller clears that flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Obstacle_Laser_Blast : MonoBehaviour
{
	public bool b_isActive;
	
    private void Start ()
    {
		transform.localScale = Vector2.zero;
	}



	
	#region Method_Action
	public void V_BlastOn()
    {
		StartCoroutine(IE_BlastOn());
	}

	IEnumerator IE_BlastOn()
    {
		b_isActive = true;

		Vector2 v2_Scale = Vector2.zero;

		while (v2_Scale.x < 1f)
        {
			v2_Scale.x += 10f * Time.deltaTime;
			v2_Scale.y += 10f * Time.deltaTime;
			transform.localScale = v2_Scale;

			yield return Coroutine.WaitPause;
		}



		// Nothing here clears b_isActive. Until something else does, the scale flickers between
		// 0.95 and 1.05 every frame.
		while (b_isActive)
        {
			v2_Scale.x = v2_Scale.y = Random.Range(0.95f, 1.05f);
			transform.localScale = v2_Scale;

			yield return null;
		}

		while (v2_Scale.x > 0f)
        {
			v2_Scale.x -= 5f * Time.deltaTime;
			v2_Scale.y -= 5f * Time.deltaTime;
			transform.localScale = v2_Scale;

			yield return Coroutine.WaitPause;
		}
		
		transform.localScale = Vector2.zero;

		yield break;
	}
	#endregion

}
