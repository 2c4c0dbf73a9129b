/*
 * One row of the popup grid, filled either from a friend dictionary (user ID only) or from a
 * request dictionary (the sender's ID plus the request ID). The profile picture is taken from the
 * plugin's shared icon cache, or fetched through the Graph API and then cached. Clicking toggles
 * the row and reports its IDs to the parent popup through RequestButton.
 */
using UnityEngine;

public class NGUIPopUp_RequestBox_Request : MonoBehaviour
{
    private bool _isChecked = false;
    private UISprite _RequestSprite;
    private string _userID = string.Empty;
    private string _requestID = string.Empty;

    private void Awake()
    {
        _RequestSprite = transform.Find("request_Sprite").GetComponent<UISprite>();
    }

    /// <summary>
    /// The request ID is cleared, so checking this row adds nothing to the popup's checked-request
    /// list.
    /// </summary>
    public void SetUserInfo(System.Collections.Generic.Dictionary<string, object> userDictionary)
    {
        _userID = userDictionary["id"].ToString();
        _requestID = string.Empty;

        transform.Find("description_Label").GetComponent<UILabel>().text = userDictionary["name"].ToString();
        if (!FacebookUnityPlugin._UserIconDictionary.ContainsKey(_userID))
        {
            Facebook.Unity.FB.API(_userID + "/picture?type=square&&height=128&&width=128", Facebook.Unity.HttpMethod.GET, PictureCallBack);
        }
        else
        {
            SetPicture();
        }
    }

    public void SetRequestInfo(System.Collections.Generic.Dictionary<string, object> requestDictionary)
    {
        var _userDictionary = (System.Collections.Generic.Dictionary<string, object>)requestDictionary["from"];  
        _userID = _userDictionary["id"].ToString();
        _requestID = requestDictionary["id"].ToString();

        transform.Find("description_Label").GetComponent<UILabel>().text = _userDictionary["name"].ToString();        
        if (!FacebookUnityPlugin._UserIconDictionary.ContainsKey(_userID))
        {
            Facebook.Unity.FB.API(_userID + "/picture?type=square&&height=128&&width=128", Facebook.Unity.HttpMethod.GET, PictureCallBack);
        }
        else
        {
            SetPicture();
        }
    }

    /// <summary>
    /// The texture is cached only if another row has not cached it first. The `if (this)` test uses
    /// Unity's destroyed-object check, because a rebuild can destroy the row before the response
    /// arrives.
    /// </summary>
    private void PictureCallBack(Facebook.Unity.IGraphResult result)
    {
        if (!FacebookUnityPlugin._UserIconDictionary.ContainsKey(_userID))
        {
            FacebookUnityPlugin._UserIconDictionary.Add(_userID, result.Texture);
        }

        if (this)
        {
            transform.Find("user_Texture").GetComponent<UITexture>().mainTexture = FacebookUnityPlugin._UserIconDictionary[_userID];
        }
    }

    private void SetPicture()
    {
        transform.Find("user_Texture").GetComponent<UITexture>().mainTexture = FacebookUnityPlugin._UserIconDictionary[_userID];
    }

    /// <summary>
    /// Rows with no user ID ignore checks, so a row that was never filled never reaches the popup's
    /// lists.
    /// </summary>
    public void Check(bool isCheck)
    {
        if (!string.IsNullOrEmpty(_userID))
        {
            _isChecked = isCheck;
            if (isCheck)
            {
                _RequestSprite.spriteName = "store_requestBoxUserBtn_on";
            }
            else
            {
                _RequestSprite.spriteName = "store_requestBoxUserBtn_off";
            }
            GetComponentInParent<NGUIPopUp_RequestBox>().RequestButton(isCheck, _userID, _requestID);
        }
    }

    private void OnClick()
    {
        Check(!_isChecked);
    }
}
