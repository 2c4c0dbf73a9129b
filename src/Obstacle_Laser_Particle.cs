/*
 * Flickers a particle's scale randomly while b_isActive is true, in one of two modes. The ready
 * particle stays in place at 0.25 to 0.5 scale. The hit particle is first moved to where a wall
 * raycast lands. Clearing the flag elsewhere returns it to zero scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Obstacle_Laser_Particle : MonoBehaviour
{
	public bool b_isActive;
	
	void Start ()
    {
		transform.localScale = Vector2.zero;
	}
	
	
	#region 액션함수
	public void V_ReadyParticleOn()
    {
		StartCoroutine(IE_ReadyParticleOn());
	}

	IEnumerator IE_ReadyParticleOn()
    {
		b_isActive = true;

		Vector2 v2_Scale = Vector2.zero;

		while (b_isActive)
        {
			v2_Scale.x = v2_Scale.y = Random.Range(0.25f, 0.5f);
			transform.localScale = v2_Scale;

			yield return null;
		}

		transform.localScale = Vector2.zero;

		yield break;
	}

    public void V_HitParticleOn()
    {
		StartCoroutine(IE_HitParticleOn());
	}

	IEnumerator IE_HitParticleOn()
    {
		b_isActive = true;

		// The ray origin is 26 units along the local up direction, measured from the world origin.
		// The cast reaches 10 more units and tests only the wall layer.
		Vector2 v2_Pos = transform.TransformDirection(Vector2.up) * 26f;

		RaycastHit2D rh2d_Hit = Physics2D.Raycast(v2_Pos, transform.TransformDirection(Vector2.up), 10f, (int)Util.Layer.Wall);
		if (rh2d_Hit.collider != null)
			v2_Pos = rh2d_Hit.point;
		else
		{
			// Without a wall hit the coroutine ends here, leaving b_isActive true and the scale at
			// zero.
			yield break;
		}

		transform.position = v2_Pos;

		Vector2 v2_Scale = Vector2.zero;

		while (b_isActive)
        {
			v2_Scale.x = v2_Scale.y = Random.Range(0.75f, 1.25f);
			transform.localScale = v2_Scale;

			yield return null;
		}

		transform.localPosition = Vector2.zero;
		transform.localScale = Vector2.zero;

		yield break;
	}
	#endregion

}
