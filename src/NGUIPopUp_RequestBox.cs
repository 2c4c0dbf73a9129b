/*
 * Runs a Facebook request popup with two tabs. Tab 0 lists friends who can be asked for hearts,
 * and any other tab lists incoming "heart_demand" requests that can be answered with a gift. Start
 * fades the popup in only once the SDK is initialized and the user is logged in; otherwise it
 * fades out and destroys itself. BuildList runs one list build at a time, filling a grid with rows
 * whose Check calls report back through RequestButton. The send button polls _isSendReady, and
 * each send finishes by refreshing the lists through UpdateRequests.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NGUIPopUp_RequestBox : MonoBehaviour
{
    /// <summary>
    /// True only when the latest build produced at least one row; the check-all button ignores
    /// clicks while it is false.
    /// </summary>
    public bool _isCheckable = false;
    /// <summary>
    /// True when the number of checked users equals the number of rows; the check-all button copies
    /// it each frame to show or hide its tick.
    /// </summary>
    public bool _isAllChecked = false;
    /// <summary>
    /// Polled by the send button; Update keeps it equal to whether _checkedUserList has any
    /// entries.
    /// </summary>
    public bool _isSendReady = false;
    /// <summary>
    /// 0 selects the friend (demand) tab; any other value selects the incoming-request (give) tab.
    /// </summary>
    public int _index = 0;
    /// <summary>
    /// User IDs of checked rows, kept free of duplicates by RequestButton; these are the recipients
    /// of the app request.
    /// </summary>
    public List<string> _checkedUserList = new List<string>();
    /// <summary>
    /// Request IDs of checked rows; only request-tab rows add here, because friend rows carry an
    /// empty request ID. They are deleted after a successful give.
    /// </summary>
    public List<string> _checkedRequestList = new List<string>();

    /// <summary>
    /// Set when a fade-in starts and cleared when a fade-out starts; ExitButton is ignored while it
    /// is false.
    /// </summary>
    private bool _isActive = false;
    private UIWidget _Widget = null;
    private Collider _Collider = null;
    private NGUILoad_LoadingWidget _LoadingWidget = null;
    /// <summary>
    /// Replaced by a new list at the start of every build, so CheckAllRequests and the all-checked
    /// count only see rows of the latest build.
    /// </summary>
    public List<NGUIPopUp_RequestBox_Request> _RequestList = null;
    /// <summary>
    /// Set after a successful give, so closing on the title scene makes the heart request button
    /// check mail.
    /// </summary>
    private bool _hasGivenRequests = false;
    /// <summary>
    /// Handle of the running build coroutine, kept so BuildList can stop it before starting the
    /// next one.
    /// </summary>
    private UnityEngine.Coroutine _buildRoutine = null;

    private void Awake()
    {
        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();
    }
    
    private IEnumerator Start()
    {
        // The loading bar is bound to this popup, and the widget stays invisible until FadeEffect
        // raises its alpha.
        _LoadingWidget = Util.OtherNGUI.LoadingBar(GameObject.Find("loading_Panel"));
        _LoadingWidget._targetObject = gameObject;
        _Widget.alpha = 0f;

        // Nothing Facebook-related runs until SDK initialization has finished.
        yield return new WaitUntil(() => FB.IsInitialized);

        if (!FB.IsLoggedIn)
        {
            FacebookUnityPlugin.FacebookLogIn();
            yield return new WaitWhile(() => FacebookUnityPlugin._isLoggingIn);
        }
        // Checked again because the login attempt can fail or be cancelled, in which case the
        // popup fades out and destroys itself.
        if (FB.IsLoggedIn)
        {
            StartCoroutine(UpdateRequests());
            StartCoroutine(FadeEffect(true));
        }
        else
        {
            StartCoroutine(FadeEffect(false));
        }
    }

    private void Update()
    {
        if (!_isSendReady)
        {
            if (_checkedUserList.Count > 0)
            {
                _isSendReady = true;
            }
        }
        else 
        {
            if (_checkedUserList.Count == 0)
            {
                _isSendReady = false;
            }
        }
    }
    
    /// <summary>
    /// Does nothing if the tab is already selected. Otherwise it clears all checks, because the
    /// rows are replaced, and rebuilds from the plugin's cached lists without fetching them again.
    /// </summary>
    public void ChangeTab(int index)
    {
        if (_index != index)
        {
            _index = index;
            GetComponentInChildren<NGUIPopUp_RequestBox_TabContainer>().StatusCheck(_index);

            _isAllChecked = false;
            _checkedUserList.Clear();
            _checkedRequestList.Clear();

            if (_index == 0)
            {
                BuildList(InstantiateUsers(FacebookUnityPlugin._userList));
            }
            else
            {
                BuildList(InstantiateRequests(FacebookUnityPlugin._requestList));
            }
        }
    }

    /// <summary>
    /// Starts both the friend and request fetches but waits only for the one the current tab needs,
    /// then builds that tab's rows. Checks are cleared first, because the rows are about to be
    /// replaced.
    /// </summary>
    private IEnumerator UpdateRequests()
    {
        GetComponentInChildren<NGUIPopUp_RequestBox_TabContainer>().StatusCheck(_index);
        _isAllChecked = false;
        _checkedUserList.Clear();
        _checkedRequestList.Clear();

        FacebookUnityPlugin.GetRequestList();
        FacebookUnityPlugin.GetFriendList();

        if (_index == 0)
        {
            yield return new WaitWhile(() => FacebookUnityPlugin._isGettingFriendList);
            BuildList(InstantiateUsers(FacebookUnityPlugin._userList));
        }
        else
        {
            yield return new WaitWhile(() => FacebookUnityPlugin._isRequestingList);
            BuildList(InstantiateRequests(FacebookUnityPlugin._requestList));
        }
    }

    /// <summary>
    /// Starts building a tab's list after stopping the one still being built, so rows of only one
    /// kind reach the grid.
    /// </summary>
    private void BuildList(IEnumerator build)
    {
        if (_buildRoutine != null)
        {
            StopCoroutine(_buildRoutine);
        }
        _buildRoutine = StartCoroutine(build);
    }

    /// <summary>
    /// Adds a row per friend only if that friend's stored date is before today (UTC). A friend with
    /// no entry gets DateTime.MinValue, so they always qualify. Example: a friend asked today has
    /// today's date stored, so they are skipped until tomorrow. One friend is handled per frame,
    /// and the grid is repositioned after each.
    /// </summary>
    private IEnumerator InstantiateUsers(List<object> userList)
    {
        _RequestList = new List<NGUIPopUp_RequestBox_Request>();

        UIGrid _Grid = transform.Find("requestBox_Container/requestBox_Container/requestBox_ScrollView/requestBox_Grid").GetComponent<UIGrid>();
        NGUITools.DestroyChildren(_Grid.transform);
        GameObject _NGUIRequestPrefab = Resources.Load<GameObject>("Prefabs/NGUI/container_Request");
        for (int i = 0; i < userList.Count; i++)
        {
            var _userDictionary = (Dictionary<string, object>)userList[i];
            var _userID = _userDictionary["id"].ToString();

            if (!DataManager.SavedTimeTrack._TimeDictionary.ContainsKey(_userID))
            {
                DataManager.SavedTimeTrack._TimeDictionary.Add(_userID, DateTime.MinValue);
            }

            var _userDateTime = DataManager.SavedTimeTrack._TimeDictionary[_userID];
            if (_userDateTime.Date < DataManager.UtcDateTimeNow.Date)
            {
                var _clone = NGUITools.AddChild(_Grid.gameObject, _NGUIRequestPrefab);
                var _CloneRequest = _clone.GetComponent<NGUIPopUp_RequestBox_Request>();
                _CloneRequest.SetUserInfo((Dictionary<string, object>)userList[i]);
                _RequestList.Add(_CloneRequest);
            }

            _Grid.Reposition();
            yield return 0;
        }

        // With exactly one row, the grid itself is moved to a fixed local position.
        if (_RequestList.Count == 1)
        {
            _Grid.transform.localPosition = new Vector2(-160f, 83f);
        }

        _isCheckable = _RequestList.Count != 0;
        yield break;
    }

    /// <summary>
    /// Shows only requests whose data is "heart_demand", one row per sender. Later requests from a
    /// sender already listed are deleted one at a time, waiting for each delete to finish. Example:
    /// three demands from one friend give one row and two deletes. Requests with other data are
    /// neither shown nor deleted.
    /// </summary>
    private IEnumerator InstantiateRequests(List<object> requestList)
    {
        _RequestList = new List<NGUIPopUp_RequestBox_Request>();
        List<string> _userList = new List<string>();

        UIGrid _Grid = transform.Find("requestBox_Container/requestBox_Container/requestBox_ScrollView/requestBox_Grid").GetComponent<UIGrid>();
        NGUITools.DestroyChildren(_Grid.transform);
        GameObject _NGUIRequestPrefab = Resources.Load<GameObject>("Prefabs/NGUI/container_Request");
        for (int i = 0; i < requestList.Count; i++)
        {
            var _requestDictionary = (Dictionary<string, object>)requestList[i];
            var _userDictionary = (Dictionary<string, object>)_requestDictionary["from"];

            if (_requestDictionary["data"].ToString() == "heart_demand")
            {
                if (!_userList.Contains(_userDictionary["id"].ToString()))
                {
                    _userList.Add(_userDictionary["id"].ToString());

                    var _clone = NGUITools.AddChild(_Grid.gameObject, _NGUIRequestPrefab);
                    var _CloneRequest = _clone.GetComponent<NGUIPopUp_RequestBox_Request>();
                    _CloneRequest.SetRequestInfo(_requestDictionary);
                    _RequestList.Add(_CloneRequest);
                }
                else
                {
                    FacebookUnityPlugin.DeleteRequest(_requestDictionary["id"].ToString());
                    yield return new WaitWhile(() => FacebookUnityPlugin._isDeletingRequest);
                }
            }

            _Grid.Reposition();
            yield return 0;
        }

        if (_RequestList.Count == 1)
        {
            _Grid.transform.localPosition = new Vector2(-160f, 83f);
        }

        _isCheckable = _RequestList.Count != 0;
        yield break;
    }

    /// <summary>
    /// Called by each row's Check. It adds or removes the IDs without duplicates and skips an empty
    /// request ID. It then recomputes _isAllChecked by count: with 3 rows and 3 checked users it is
    /// true, and unchecking one makes it false.
    /// </summary>
    public void RequestButton(bool isCheck,string userID,string requestID)
    {
        if (isCheck)
        {
            if (!_checkedUserList.Contains(userID))
            {
                _checkedUserList.Add(userID);
            }
            if (!string.IsNullOrEmpty(requestID))
            {
                if (!_checkedRequestList.Contains(requestID))
                {
                    _checkedRequestList.Add(requestID);
                }
            }
        }
        else
        {
            if (_checkedUserList.Contains(userID))
            {
                _checkedUserList.Remove(userID);
            }
            if (!string.IsNullOrEmpty(requestID))
            {
                if (_checkedRequestList.Contains(requestID))
                {
                    _checkedRequestList.Remove(requestID);
                }
            }
        }

        _isAllChecked = _checkedUserList.Count == _RequestList.Count ? true:false;
    }

    /// <summary>
    /// Each row's Check calls back into RequestButton, so both checked lists and _isAllChecked are
    /// updated row by row.
    /// </summary>
    public void CheckAllRequests(bool isCheck)
    {
        for (int i = 0; i < _RequestList.Count; i++)
        {
            _RequestList[i].Check(isCheck);
        }
    }

    /// <summary>
    /// Ignored when nothing is checked; the current tab decides whether a demand or a give is sent.
    /// </summary>
    public void SendButton()
    {
        if (_checkedUserList.Count > 0)
        {
            if (_index == 0)
            {
                StartCoroutine(SendDemandRequests());
            }
            else
            {
                StartCoroutine(SendGiveRequests());
            }
        }
    }

    /// <summary>
    /// Shows the loading bar and sends a "heart_demand" app request to the checked users, with
    /// title and message looked up by FindText in the current language. On success (no error and
    /// not cancelled), each recipient's date is set to today (UTC) and saved, which hides them from
    /// the friend tab until the next day.
    /// </summary>
    private IEnumerator SendDemandRequests()
    {
        _LoadingWidget._isActive = true;

        bool _isAppRequesting = true;
        string _title = Util.Other.FindText(DataManager.TextNodeList, "NO", 40522, OptionManager.Language);
        string _content = Util.Other.FindText(DataManager.TextNodeList, "NO", 40619, OptionManager.Language);

        FB.AppRequest(_content, _checkedUserList, null, null, null, "heart_demand", _title, result =>
        {
            if (string.IsNullOrEmpty(result.Error))
            {
                if (!result.Cancelled)
                {
                    for (int i = 0; i < _checkedUserList.Count; i++)
                    {
                        if (!DataManager.SavedTimeTrack._TimeDictionary.ContainsKey(_checkedUserList[i]))
                        {
                            DataManager.SavedTimeTrack._TimeDictionary.Add(_checkedUserList[i], DateTime.MinValue);
                        }
                        DataManager.SavedTimeTrack._TimeDictionary[_checkedUserList[i]] = DataManager.UtcDateTimeNow.Date;
                    }
                    DataManager.SaveTimeTrack(name);
                }
                else
                {
                    Debug.Log("AppRequest Cancelled");
                }
            }
            else
            {
                Debug.Log(result.Error);
            }
            // Cleared on every outcome, so the wait below also ends after an error or a cancel.
            _isAppRequesting = false;
            return;
        });

        yield return new WaitWhile(() => _isAppRequesting);
        // The refresh is started but not awaited, so the loading bar goes off before the new lists
        // are built.
        StartCoroutine(UpdateRequests());

        _LoadingWidget._isActive = false;
        yield break;
    }

    /// <summary>
    /// Same flow as SendDemandRequests but with "heart_give". Only a successful send deletes the
    /// checked incoming requests, one after another, and sets _hasGivenRequests. A cancel or error
    /// leaves the requests in place, and the lists are refreshed either way.
    /// </summary>
    private IEnumerator SendGiveRequests()
    {
        _LoadingWidget._isActive = true;

        bool _isAppRequesting = true;
        bool _isAppRequestSuccess = false;
        string _title = Util.Other.FindText(DataManager.TextNodeList, "NO", 40617, OptionManager.Language);
        string _content = Util.Other.FindText(DataManager.TextNodeList, "NO", 40620, OptionManager.Language);

        FB.AppRequest(_content, _checkedUserList, null, null, null, "heart_give", _title, result =>
        {
            if (string.IsNullOrEmpty(result.Error))
            { 
                if (!result.Cancelled)
                {   
                    _isAppRequestSuccess = true;
                }
                else
                {
                    Debug.Log("AppRequest Cancelled");
                }
            }
            else
            {
                Debug.Log(result.Error);
            }
            _isAppRequesting = false;
            return;
        });

        yield return new WaitWhile(() => _isAppRequesting);
        if (_isAppRequestSuccess)
        {
            for (int i = 0; i < _checkedRequestList.Count; i++)
            {
                FacebookUnityPlugin.DeleteRequest(_checkedRequestList[i]);
                yield return new WaitWhile(() => FacebookUnityPlugin._isDeletingRequest);
            }
            _hasGivenRequests = true;
        }
        StartCoroutine(UpdateRequests());

        _LoadingWidget._isActive = false;
        yield break;
    }

    /// <summary>
    /// Ignored unless the popup is active, so a click before fade-in or during fade-out does not
    /// start a second fade.
    /// </summary>
    public void ExitButton()
    {
        if (_isActive)
        {
            StartCoroutine(FadeEffect(false));
            if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._01Title && _hasGivenRequests)
            {
                GameObject.Find("heartRequest_Button").GetComponent<NGUITitle_HeartRequestButton>().CheckMail();
            }
        }
    }

    /// <summary>
    /// Alpha changes by 5 per second, so a full fade takes about 0.2 s. The active flag is set
    /// before each loop, which lets a fade in the other direction cut the loop short. The collider
    /// is enabled only while the popup is shown, and a fade-out always ends by destroying the
    /// popup's object.
    /// </summary>
    private IEnumerator FadeEffect(bool b_isIn)
    {
        if (b_isIn)
        {
            _isActive = true;
            _Collider.enabled = true;
            while (_Widget.alpha < 1f && _isActive)
            {
                _Widget.alpha += 5f * Time.deltaTime;
                yield return 0;
            }
        }
        else
        {
            _isActive = false;
            _Collider.enabled = false;
            while (_Widget.alpha > 0f && !_isActive)
            {
                _Widget.alpha -= 5f * Time.deltaTime;
                yield return 0;
            }
            Destroy(gameObject);
        }
    }
}
