// Stand-in for the Facebook SDK for Unity (Facebook.Unity): not logged in until a log-in is asked; the account has no friends, requests or e-mail.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IShareResult : IResult
    {
    }

    public class AccessToken
    {
        internal AccessToken(string userId)
        {
            UserId = userId;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }
    }

    sealed class Result : IGraphResult, IAppRequestResult, ILoginResult, IShareResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public Texture2D Texture { get; set; }
        public AccessToken AccessToken { get; set; }

        // Answer for a call that needs a logged-in user.
        public static Result Answer()
        {
            return FB.IsLoggedIn ? new Result() : new Result { Error = "Not logged in" };
        }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        // The user answers the log-in dialog: the app is logged in with the device's local user.
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Result result = new Result();
            if (!IsInitialized)
            {
                result.Error = "FB.Init has not been called";
            }
            else
            {
                AccessToken.CurrentAccessToken = new AccessToken("1");
                result.AccessToken = AccessToken.CurrentAccessToken;
            }
            if (callback != null) callback(result);
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        // Graph API: every list ("data") is empty, a picture has no texture, a delete succeeds.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Result result = Result.Answer();
            if (result.Error == null)
            {
                result.ResultDictionary["data"] = new List<object>();
            }
            if (callback != null) callback(result);
        }

        // Nobody picks a recipient in the request dialog, so it is closed unsent.
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Result result = Result.Answer();
            result.Cancelled = result.Error == null;
            if (callback != null) callback(result);
        }

        // The share dialog is closed without posting.
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Result result = Result.Answer();
            result.Cancelled = result.Error == null;
            if (callback != null) callback(result);
        }
    }
}
