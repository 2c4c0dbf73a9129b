/*
 * Fades a sprite in and spins it while fever time is positive, then fades it out and stops
 * spinning once its alpha reaches zero. Each copy starts at a random angle, so several copies do
 * not turn in step.
 */
using UnityEngine;

public class NGUIInvasion_FeverStarSprite : MonoBehaviour {
    public float _rotSpeed;

    bool _isActive;

    float _rotation;
    UISprite _Sprite;

    void Awake()
    {
        _Sprite = GetComponent<UISprite>();
    }
    void Start() {
        _rotation = Random.Range(-180f, 180f);
    }
    void Update() {
        if (InvasionManager.Instance._SectionManager._feverTime > 0) {
            if (!_isActive) {
                _isActive = true;
            }
            if (_Sprite.alpha < 1f) {
                // Alpha changes by one unit per second in either direction.
                _Sprite.alpha += Time.deltaTime;
            }
        }
        else {
            if (_Sprite.alpha > 0f) {
                _Sprite.alpha -= Time.deltaTime;
            }
            else if (_isActive) {
                _isActive = false;
            }
        }
        if (_isActive) {
            _rotation += _rotSpeed * Time.deltaTime;
            // Wraps the angle so it stays within plus or minus 180, as in the star component.
            if (_rotation > 180f) {
                _rotation -= 360f;
            }
            transform.rotation = Quaternion.Euler(0, 0, _rotation);
        }
    }
}
