/*
 * Makes a pooled bomb a chain segment. On enable it appends itself to the head's _BodyList and
 * takes the previous last entry, or the head, as its front block. Each unpaused physics step it
 * moves the bomb onto that block's _TailPos. When the front block is gone or disabled, it detaches
 * the bomb and disables itself, leaving the list.
 */
using UnityEngine;

public class Snake_Body_Joint : Snake_Body
{
    private Snake_Body_Head _Head;
    private Snake_Body _FrontBlock;

    private Snake_Bomb _Bomb;


    void Awake()
    {
        _Bomb = GetComponent<Snake_Bomb>();
    }

    void OnEnable()
    {
        _Bomb._isAttached = true;

        _Head = GameManager.Instance._Player;
        _tailDistance = Lib.Bal._jointTailDistance;
        StartPosRecording();

        int cnt = _Head._BodyList.Count;
        if (cnt == 0)
        {
            _FrontBlock = _Head;
        }
        else
        {
            _FrontBlock = _Head._BodyList[cnt - 1];
        }
        // Each later segment gets a lower sorting order, so it draws beneath the ones in front.
        _Bomb._Renderer.sortingOrder = -cnt;
        _Head._BodyList.Add(this);
    }

    void Update()
    {
        if (_FrontBlock == null || !_FrontBlock.enabled)
        {
            _Bomb.TailDetach(1, 1.5F);
            enabled = false;
        }
        else if (!_Bomb._isActive)
        {
            enabled = false;
        }
    }

    void FixedUpdate()
    {
        if (!GameManager._isPause)
        {
            if (_FrontBlock != null && _FrontBlock.enabled)
            {
                _Bomb._Rigidbody.MovePosition(_FrontBlock._TailPos);
            }

            SetTailPos();
        }
    }

    void OnDisable()
    {
        _Head._BodyList.Remove(this);
    }
}
