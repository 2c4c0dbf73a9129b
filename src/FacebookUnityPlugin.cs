using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Wraps the Facebook SDK. Every call answers later through a callback, so callers wait on the
/// matching _is... flag, which is cleared on every path, failure included.
/// </summary>
public static class FacebookUnityPlugin
{
    #region[Initialize]
    public static void Initialize()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(() => Debug.Log("Facebook Initialized"));
        }
    }
    #endregion[Initialize]

    #region[LogIn]
    public static bool _isLoggingIn;

    public static void FacebookLogIn()
    {
        if (_isLoggingIn)
        {
            return;
        }
        _isLoggingIn = true;

        FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, (ILoginResult result) =>
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                Debug.Log(result.Error);
            }
            else if (result.Cancelled)
            {
                Debug.Log("LogIn Cancelled");
            }
            _isLoggingIn = false;
        });
    }

    public static void FacebookLogOut()
    {
        FB.LogOut();
    }

    /// <summary>
    /// Stores the account's e-mail in PlayerInfo_Solravio; an account that shares none leaves it
    /// empty.
    /// </summary>
    public static void RequestEmail()
    {
        FB.API("/me?fields=email", HttpMethod.GET, (IGraphResult result) =>
        {
            object email;
            if (string.IsNullOrEmpty(result.Error) && result.ResultDictionary.TryGetValue("email", out email))
            {
                PlayerInfo_Solravio.FacebookEmail = email.ToString();
                PlayerInfo_Solravio.SavePlayerServerInfoData("facebookUnityPlugin");
            }
        });
    }
    #endregion[LogIn]

    #region[Request]
    /// <summary>
    /// Each item is a Dictionary with "id", "data" ("heart_give" or "heart_demand") and "from" (a
    /// Dictionary with "id" and "name").
    /// </summary>
    public static List<object> _requestList = new List<object>();
    public static bool _isRequestingList;

    /// <summary>
    /// Each item is a Dictionary with "id" and "name".
    /// </summary>
    public static List<object> _userList = new List<object>();
    public static bool _isGettingFriendList;

    public static bool _isDeletingRequest;

    /// <summary>
    /// Profile pictures by user id, filled by the mail and request rows.
    /// </summary>
    public static Dictionary<string, Texture2D> _UserIconDictionary = new Dictionary<string, Texture2D>();

    public static void GetRequestList()
    {
        if (_isRequestingList)
        {
            return;
        }
        _isRequestingList = true;

        FB.API("/me/apprequests", HttpMethod.GET, (IGraphResult result) =>
        {
            _requestList = DataList(result);
            _isRequestingList = false;
        });
    }

    public static void GetFriendList()
    {
        if (_isGettingFriendList)
        {
            return;
        }
        _isGettingFriendList = true;

        FB.API("/me/friends", HttpMethod.GET, (IGraphResult result) =>
        {
            _userList = DataList(result);
            _isGettingFriendList = false;
        });
    }

    /// <summary>
    /// The list is not changed here: callers walk _requestList by index while deleting.
    /// </summary>
    public static void DeleteRequest(string requestID)
    {
        _isDeletingRequest = true;

        FB.API(requestID, HttpMethod.DELETE, (IGraphResult result) =>
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                Debug.Log(result.Error);
            }
            _isDeletingRequest = false;
        });
    }

    /// <summary>
    /// The "data" list of a Graph answer; an error gives an empty list.
    /// </summary>
    private static List<object> DataList(IGraphResult result)
    {
        object data;
        if (string.IsNullOrEmpty(result.Error) && result.ResultDictionary.TryGetValue("data", out data))
        {
            return (List<object>)data;
        }
        Debug.Log(result.Error);
        return new List<object>();
    }
    #endregion[Request]

    #region[Story]
    public static bool _isPosting;
    public static bool _isPostSuccess;

    /// <summary>
    /// Shares the game's page with the promotional poster; only a post that was neither cancelled
    /// nor failed counts as a success.
    /// </summary>
    public static void PostStory()
    {
        _isPosting = true;
        _isPostSuccess = false;

        FB.ShareLink(new Uri(Lib.Str._facebook), photoURL: new Uri(Lib.Str._imgLink), callback: (IShareResult result) =>
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                Debug.Log(result.Error);
            }
            else if (result.Cancelled)
            {
                Debug.Log("PostStory Cancelled");
            }
            else
            {
                _isPostSuccess = true;
            }
            _isPosting = false;
        });
    }
    #endregion[Story]
}
