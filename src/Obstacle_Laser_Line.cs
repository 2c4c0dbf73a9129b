/*
 * Drives a laser beam in two stages. V_DrawWarning fades in a green LineRenderer along the local
 * up axis as a warning, then hides it once b_isActive becomes true. V_LaserOn sets that flag,
 * stretches the beam open, enables the collider, and flickers its width and alpha until the flag
 * is cleared elsewhere. It then disables the collider and collapses the beam. Start hides the
 * line, collider and scale, using the components cached in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Obstacle_Laser_Line : MonoBehaviour
{
	public bool b_isActive;


	private Collider2D c2d_Collider;

	private LineRenderer lr_Line;


	void Awake ()
    {
		lr_Line = GetComponent<LineRenderer>();
		c2d_Collider = GetComponent<Collider2D>();
	}

	void Start ()
    {
		c2d_Collider.enabled = false;

		transform.localScale = Vector2.zero;

		lr_Line.sortingLayerName = "Env";
		lr_Line.sortingOrder = -3;
		lr_Line.enabled = false;
	}



	#region Action_Method
	public void V_LaserOn()
    {
		StartCoroutine(IE_LaserOn());
	}

	IEnumerator IE_LaserOn()
    {
		b_isActive = true;

		Vector2 v2_Scale = new Vector2(1f, 0f);

		// Height grows at 10.5 per second and is clamped at 1.05, so the beam opens in about 0.1
		// s.
		while (v2_Scale.y < 1.05f)
        {
			v2_Scale.y += 10.5f * Time.deltaTime;
			if (v2_Scale.y > 1.05f)
				v2_Scale.y = 1.05f;

			transform.localScale = v2_Scale;

			yield return Coroutine.WaitPause;
		}

		// The collider turns on only after the beam is fully open, so the opening animation cannot
		// hit anything.
		c2d_Collider.enabled = true;

		bool b_isEnabled = true;

		SpriteRenderer renderer = GetComponent<SpriteRenderer>();

		float f_time = 0f;
		Color c_Color = Color.white;

		while (b_isActive)
        {
			// Every 0.05 s the beam toggles between wide and translucent (x 1.05, alpha 0.7) and
			// normal and opaque (x 1, alpha 1).
			if (f_time > 0.05f)
            {
				if (b_isEnabled)
                {
					v2_Scale.x = 1.05f;
					c_Color.a = 0.7f;
				}
				else
                {
					v2_Scale.x = 1f;
					c_Color.a = 1f;
				}

				f_time = 0f;
				b_isEnabled = !b_isEnabled;

				renderer.color = c_Color;
				transform.localScale = v2_Scale;
			}

			f_time += Time.deltaTime;
			yield return null;
		}

		renderer.enabled = true;

		c2d_Collider.enabled = false;
		
		while (v2_Scale.x > 0f)
        {
			v2_Scale.x -= 5f * Time.deltaTime;
			transform.localScale = v2_Scale;

			yield return Coroutine.WaitPause;
		}

		transform.localScale = Vector2.zero;

		yield break;
	}

	public void V_DrawWarning()
    {
		StartCoroutine(IE_DrawWarning());
	}

	IEnumerator IE_DrawWarning()
    {
		lr_Line.enabled = true;

		lr_Line.SetPosition(0, transform.position - transform.TransformDirection(Vector2.up) * 0.2f);
		// The warning runs in world space from 0.2 units behind to 27.2 units ahead along the
		// object's up direction.
		lr_Line.SetPosition(1, transform.position + transform.TransformDirection(Vector2.up) * 27.2f);

		Color c_Color = new Color(0.25f, 0.75f, 0.25f);
		c_Color.a = 0f;

		while (c_Color.a < 1f)
		{
			c_Color.a += Time.deltaTime * 1f;
			lr_Line.startColor = c_Color;
			lr_Line.endColor = c_Color;

			yield return Coroutine.WaitPause;
		}



		// The warning stays visible until b_isActive is set, for example by V_LaserOn.
		yield return new WaitUntil(() => b_isActive);

		lr_Line.enabled = false;
	}
	#endregion

}
