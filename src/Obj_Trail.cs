/*
 * Trail effect that follows a target object every frame while _isActive is true. Once another
 * caller clears it, the trail lingers one second, or two when its time exceeds one second, then
 * the object disables itself. OnDisable stops the sequence and resets time and position.
 */
using UnityEngine;
using System.Collections;

public class Obj_Trail : MonoBehaviour
{
    public bool _isActive;

    private TrailRenderer _Trail;

    private void Awake()
    {
        _Trail = GetComponent<TrailRenderer>();
        // Copying the material keeps changes to this trail's material from reaching other
        // renderers that shared it.
        _Trail.material = new Material(_Trail.material);
    }

    private void Start()
    {
        _Trail.sortingLayerName = "Env";
        _Trail.sortingOrder = 1;
    }

    public void Trail(GameObject target, float time)
    {
        StartCoroutine(TrailSequence(target, time));
    }

    private IEnumerator TrailSequence(GameObject target, float time)
    {
        _isActive = true;
        _Trail.time = time;

        while (_isActive)
        {
            transform.position = target.transform.position;
            yield return null;
        }

        yield return Coroutine.OneSecond;

        // The extra second lets a longer trail finish fading before the object is disabled.
        if (time > 1f) yield return Coroutine.OneSecond;
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        StopAllCoroutines();

        _Trail.time = 1f;
        transform.position = Vector2.zero;
    }
}
