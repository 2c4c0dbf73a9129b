/*
 * Places the classic progress bar near the top left of the UI, then fades it out and destroys it
 * once GameManager has no player.
 */
using UnityEngine;
using Lib;

public class NGUIClassic_ProgressBar : MonoBehaviour
{
    private UIWidget _Widget;

    private void Awake()
    {
        _Widget = GetComponent<UIWidget>();
    }
    private void Start()
    {
        // The viewport's top-left corner becomes parent-local, then x is fixed at -580 and y moves
        // 195 below the top edge.
        Vector2 _Pos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(new Vector2(0f, 1f));
        _Pos = transform.parent.InverseTransformPoint(_Pos);
        _Pos.x = -580f;
        _Pos.y -= 195f;
        transform.localPosition = _Pos;
    }
    private void Update()
    {
        if (!GameManager.Instance._Player)
        {
            if (_Widget.alpha > 0f) _Widget.alpha -= Time.deltaTime;
            else Destroy(gameObject);
        }
    }
}
