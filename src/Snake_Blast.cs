/*
 * Plays a pooled explosion. Blast starts a sequence that stores the damage, enables a circle
 * trigger at the given radius and tints flash and spark particles with the player's current color.
 * After about 2.5 seconds it shrinks the trigger and deactivates the object. OnDisable stops the
 * sequence and moves the object back to the origin, so a reused instance starts from a known
 * state.
 */
using UnityEngine;
using System.Collections;

public class Snake_Blast : MonoBehaviour
{
    public float _damage;

    private CircleCollider2D _Collider;
    private ParticleSystem _FlashParticle;
    private ParticleSystem _CloudParticle;
    private ParticleSystem _SparkParticle;

    private Color _Color;

    private float _timer;


    void Awake()
    {
        _Collider = GetComponent<CircleCollider2D>();
        _FlashParticle = transform.Find("flash_Particle").GetComponent<ParticleSystem>();
        _CloudParticle = transform.Find("cloud_Particle").GetComponent<ParticleSystem>();
        _SparkParticle = transform.Find("spark_Particle").GetComponent<ParticleSystem>();
    }


    public void Blast(float blastRadius, float blastDamage)
    {
        StartCoroutine(BlastSequence(blastRadius, blastDamage));
    }

    IEnumerator BlastSequence(float blastRadius, float blastDamage)
    {
        AudioManager.Instance.PlayClip(Lib.Aud._blastIndex, Random.Range(Lib.Aud._blastMin, Lib.Aud._blastMax), Lib.Aud._blastDelay); // explosion

        _damage = blastDamage;

        _Color = GameManager.Instance._PlayerColor;
        _Color.a = 0.75F;
        // The trigger stays enabled through the 1.5 s puff loop and the following second, then
        // goes back to radius 1.
        _Collider.radius = blastRadius;
        _Collider.enabled = true;

        ParticleSystem.MainModule flashMain = _FlashParticle.main;

        flashMain.startColor = _Color;
        flashMain.startSize = blastRadius * 5F;
        _FlashParticle.Emit(1);

        ParticleSystem.MainModule cloudMain = _CloudParticle.main;

        cloudMain.startSpeed = blastRadius * 1.5F;
        // The cloud is dark for damage above 1 and light otherwise.
        cloudMain.startColor = _damage > 1 ? new Color(0, 0, 0, 0.5F) : new Color(1, 1, 1, 0.5F);

        ParticleSystem.MainModule sparkMain = _SparkParticle.main;

        sparkMain.startColor = _Color;
        sparkMain.startSpeed = blastRadius * 1.2F - 0.6F;
        _SparkParticle.randomSeed = (uint)Random.Range(0, int.MaxValue);
        // Spark count is round(9r − 3): radius 1 gives 6, and radius 1.25 gives round(8.25) = 8.
        _SparkParticle.Emit(Mathf.RoundToInt(blastRadius * 9F - 3F));

        _timer = 1.5F;
        _CloudParticle.randomSeed = (uint)Random.Range(0, int.MaxValue);

        while (_timer > 0)
        {
            // Each frame has a 5% chance of a puff, about one per twenty frames.
            if (Random.value < 0.05F)
                _CloudParticle.Emit(1);

            _timer -= Time.deltaTime;
            yield return null;
        }

        yield return Coroutine.OneSecond;

        _Collider.enabled = false;
        _Collider.radius = 1;

        yield return Coroutine.HalfSecond;

        gameObject.SetActive(false);

        yield break;
    }

    void OnDisable()
    {
        StopAllCoroutines();
        transform.position = Vector2.zero;
    }
}
