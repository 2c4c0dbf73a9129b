/*
 * Fades a widget in while the public _isActive flag is true and out when it is cleared, enabling
 * its collider only while active, and destroys itself once _targetObject is gone.
 */
using System.Collections;
using UnityEngine;

public class NGUILoad_LoadingWidget : MonoBehaviour
{
    public bool _isActive;
    public GameObject _targetObject;

    // Widget
    private UIWidget _Widget;
    private Collider _Collider;

    #region [Start]
    IEnumerator Start()
    {
        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();

        _Widget.alpha = 0;

        while (true)
        {
            yield return new WaitUntil(() => _isActive == true);
            _Collider.enabled = true;
            // At 5 alpha per second a full fade takes about 0.2 s; the loop also stops early if
            // the flag flips mid-fade.
            while (_Widget.alpha < 1 && _isActive)
            {
                _Widget.alpha += 5 * Time.deltaTime;
                yield return 0;
            }

            yield return new WaitWhile(() => _isActive == true);
            _Collider.enabled = false;
            while (_Widget.alpha > 0 && !_isActive)
            {
                _Widget.alpha -= 5 * Time.deltaTime;
                yield return 0;
            }
        }
    }
    #endregion

    #region [Update]
    private void Update()
    {
        // Unity's null check is also true for a destroyed object, so this fires once the target is
        // destroyed.
        if (!_targetObject)
        {
            Destroy(gameObject);
        }
    }
    #endregion
}
