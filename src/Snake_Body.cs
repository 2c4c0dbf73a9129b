/*
 * Keeps a fixed-length history of this object's positions that each SetTailPos call shifts by one.
 * _TailPos is therefore where the object was _tailDistance − 1 calls ago, which is the point the
 * next chain segment follows.
 */
using UnityEngine;

public class Snake_Body : MonoBehaviour
{
    [HideInInspector]
    public Vector2 _TailPos;
    protected int _tailDistance;

    private Vector2[] _PositionArray;


    protected void StartPosRecording()
    {
        _PositionArray = new Vector2[_tailDistance];
        for (int i = 0; i < _PositionArray.Length; ++i)
        {
            _PositionArray[i] = transform.position;
        }

        _TailPos = _PositionArray[_PositionArray.Length - 1];
    }

    protected void SetTailPos()
    {
        for (int i = _PositionArray.Length - 1; i > 0; --i)
        {
            _PositionArray[i] = _PositionArray[i - 1];
        }

        _PositionArray[0] = transform.position;

        _TailPos = _PositionArray[_PositionArray.Length - 1];
    }
}
