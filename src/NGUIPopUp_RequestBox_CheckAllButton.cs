/*
 * A check-all toggle whose tick sprite follows the popup's _isAllChecked every frame. A click
 * flips the tick and pushes the new state to every row, but only when the popup has rows to check.
 */
using UnityEngine;

public class NGUIPopUp_RequestBox_CheckAllButton : MonoBehaviour
{
    private bool _isAllChecked = false;
    private UISprite _CheckSprite = null;
    private NGUIPopUp_RequestBox _RequestBox = null;

    private void Awake()
    {
        _CheckSprite = transform.Find("check_Sprite").GetComponent<UISprite>();
        _RequestBox = GetComponentInParent<NGUIPopUp_RequestBox>();
    }
    
    private void Start()
    {
        _CheckSprite.alpha = 0f;
    }

    private void Update()
    {
        if (_isAllChecked != _RequestBox._isAllChecked)
        {
            AllCheck(_RequestBox._isAllChecked);
        }
    }

    public void AllCheck(bool isAllChecked)
    {
        _isAllChecked = isAllChecked;
        _CheckSprite.alpha = isAllChecked ? 1f : 0f;
    }

    private void OnClick()
    {
        if (_RequestBox._isCheckable)
        {
            AllCheck(!_isAllChecked);
            _RequestBox.CheckAllRequests(_isAllChecked);
        }
    }
}
