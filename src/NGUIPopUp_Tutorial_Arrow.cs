/*
 * Places the tutorial arrow; the rotating overload turns the arrow but resets the label's world
 * angles to zero, so the text stays upright.
 */
using UnityEngine;

public class NGUIPopUp_Tutorial_Arrow : MonoBehaviour
{
    UISprite _ArrowSprite;
    UISprite _LabelSprite;

    void Awake()
    {
        _ArrowSprite = transform.Find("tutArrow_Sprite").GetComponent<UISprite>();
        _LabelSprite = transform.Find("tutLabel_Sprite").GetComponent<UISprite>();
    }

    public void SetArrow(Vector2 position)
    {
        transform.localPosition = position;
    }

    public void SetArrow(Vector2 position, Quaternion rotation)
    {
        transform.localPosition = position;
        transform.rotation = rotation;
        _ArrowSprite.transform.rotation = rotation;
        _LabelSprite.transform.eulerAngles = Vector3.zero;
    }
}
