using UnityEngine;

/// <summary>
/// Bomb guard event: the pooled bomb stays where it was scattered as a mine for the guard time,
/// then blasts within half a second. It switches itself off when its bomb is gone, so a reused bomb
/// does not guard again unless the head re-enables it.
/// </summary>
public class Snake_BombGuard : MonoBehaviour
{
    private Snake_Bomb _Bomb;
    private float _timer;


    void Awake()
    {
        _Bomb = GetComponent<Snake_Bomb>();
    }

    /// <summary>
    /// Runs on AddComponent and on every re-enable, after the head has placed the bomb.
    /// </summary>
    void OnEnable()
    {
        _timer = Lib.Bal._bombGuardTime;
    }

    void Update()
    {
        // Blasted early, by an enemy or a bullet.
        if (!_Bomb._isActive)
        {
            enabled = false;
        }
        else if (!GameManager._isPause)
        {
            _timer -= Time.deltaTime;

            if (_timer <= 0)
            {
                // Speed 0 keeps it in place; the short random fuse staggers the blasts.
                _Bomb.Detach(0, Random.Range(0F, 0.5F));
                enabled = false;
            }
        }
    }
}
