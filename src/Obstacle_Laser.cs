/*
 * Rotating laser hazard that fades in, then fires on a repeating cycle. Awake collects the rotator
 * and the particle, blast and line child components. Start fades the laser and pillar sprites in
 * while growing the collider radius from 0 back to its authored size. It then loops forever: wait,
 * stop rotation, run ActivateLaser to completion, and resume rotation. ActivateLaser drives the
 * children in a fixed order of warning, fire, hit particles and shutdown, with sounds at charge
 * and fire.
 */
using UnityEngine;
using System.Collections;

public class Obstacle_Laser : MonoBehaviour
{
    private Obj_Rotate _Rotate;
    private Obstacle_Laser_Particle[] _ParticleArray;
    private Obstacle_Laser_Blast[] _BlastArray;
    private Obstacle_Laser_Line[] _LineArray;

    private void Awake()
    {
        _Rotate = transform.Find("laser_Sprite").GetComponent<Obj_Rotate>();
        _ParticleArray = GetComponentsInChildren<Obstacle_Laser_Particle>();
        _BlastArray = GetComponentsInChildren<Obstacle_Laser_Blast>();
        _LineArray = GetComponentsInChildren<Obstacle_Laser_Line>();
    }

    private IEnumerator Start()
    {
        SpriteRenderer sr_Renderer = transform.Find("laser_Sprite").GetComponent<SpriteRenderer>();
        SpriteRenderer sr_pillarRenderer = transform.Find("pillar_Sprite").GetComponent<SpriteRenderer>();
        CircleCollider2D cc2d_Collider = GetComponent<CircleCollider2D>();

        float f_colliderRadius = cc2d_Collider.radius;
        // The collider starts at zero and grows with the sprites at f_colliderRadius per second,
        // reaching full size in about the same second as the alpha; e.g. a radius of 0.5 at 50 fps
        // adds 0.01 per frame.
        cc2d_Collider.radius = 0f;

        Color c_Color = Color.white;
        c_Color.a = 0f;
        sr_Renderer.color = c_Color;

        while (c_Color.a < 1f)
        {
            c_Color.a += 1f * Time.deltaTime;
            sr_Renderer.color = c_Color;
            sr_pillarRenderer.color = c_Color;

            if (cc2d_Collider.radius < f_colliderRadius)
            {
                cc2d_Collider.radius += f_colliderRadius * 1f * Time.deltaTime;
            }
            else if (cc2d_Collider.radius > f_colliderRadius)
            {
                cc2d_Collider.radius = f_colliderRadius;
            }
            yield return null;
        }


        while (true)
        {
            yield return Coroutine.WaitForSecondsInPlay(4f, 9f);

            _Rotate.enabled = false;
            // Yielding the nested IEnumerator makes Unity run the whole sequence, including its
            // final 0.5 s, before rotation is re-enabled, so the laser does not turn while warning
            // or firing.
            yield return ActivateLaser();
            _Rotate.enabled = true;
        }
    }

    private IEnumerator ActivateLaser()
    {
        for (int a = 0; a < _LineArray.Length; ++a)
        {
            _LineArray[a].V_DrawWarning();
        }

        for (int a = 0; a < _ParticleArray.Length; ++a)
        {
            _ParticleArray[a].V_ReadyParticleOn();
        }

        AudioManager.Instance.PlayClip(Lib.Aud._laserChargeIndex, Lib.Aud._laserCharge);

        yield return Coroutine.WaitForSecondsInPlay(Lib.Bal._laserWarningTime);

        // Ready particles are switched off before the blast starts.
        for (int a = 0; a < _ParticleArray.Length; ++a)
        {
            _ParticleArray[a].b_isActive = false;
        }

        for (int a = 0; a < _BlastArray.Length; ++a)
        {
            _BlastArray[a].V_BlastOn();
        }

        for (int a = 0; a < _LineArray.Length; ++a)
        {
            _LineArray[a].V_LaserOn();
        }

        AudioManager.Instance.PlayClip(Lib.Aud._laserFireIndex, Lib.Aud._laserFire);

        yield return Coroutine.WaitForSecondsInPlay(0.1f);

        // Hit particles start 0.1 s after the beam.
        for (int a = 0; a < _ParticleArray.Length; ++a)
        {
            _ParticleArray[a].V_HitParticleOn();
        }

        yield return Coroutine.WaitForSecondsInPlay(Lib.Bal._laserOnTime);

        // After _laserOnTime, every child group is switched off together.
        for (int a = 0; a < _BlastArray.Length; ++a)
        {
            _BlastArray[a].b_isActive = false;
        }

        for (int a = 0; a < _LineArray.Length; ++a)
        {
            _LineArray[a].b_isActive = false;
        }

        for (int a = 0; a < _ParticleArray.Length; ++a)
        {
            _ParticleArray[a].b_isActive = false;
        }

        // This trailing pause keeps rotation stopped for half a second after the beam ends.
        yield return Coroutine.WaitForSecondsInPlay(0.5f);
    }
}
