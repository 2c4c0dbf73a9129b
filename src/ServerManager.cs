/*
 * Keeps one persistent component that probes internet reachability. CheckInternet starts a
 * coroutine that requests an address chosen by server developer, waits up to five seconds through
 * WaitWWW, and sets _isConnected when a non-empty reply arrives. Callers poll _isCheckingInternet
 * until it clears, then read _isConnected.
 */
using UnityEngine;
using System.Collections;
using System;

public class ServerManager : MonoBehaviour
{
    // Singleton
    private static ServerManager _Manager;

    /// <summary>
    /// The first instance survives scene loads; any later copy destroys its own GameObject, so only
    /// one remains.
    /// </summary>
    private void Awake()
    {
        if (_Manager == null)
        {
            DontDestroyOnLoad(gameObject);
            _Manager = this;
        }
        else if (_Manager != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        this.gameObject.name = "serverManager"; // 이름 인위적 조작
    }

    public static ServerManager Instance
    {
        get
        {
            if (_Manager == null)
            {
                // When nothing has registered yet, the getter searches the scene and then creates
                // a new GameObject.
                _Manager = FindObjectOfType(typeof(ServerManager)) as ServerManager;

                if (_Manager == null)
                {
                    var gameObject = new GameObject("serverManager");
                    _Manager = gameObject.AddComponent<ServerManager>();
                }
            }
            return _Manager;
        }
    }

    // Local Variables
    public bool _isConnected;
    public bool _isCheckingInternet;

    // 공통 함수
    protected IEnumerator WaitWWW(WWW www) // www 객체를 입력해주세요.
    {
        var timer = 5f; // 시간 제한 (5초)
        // Gives up after about five seconds of frame time, so the caller must still check isDone.
        while (!www.isDone && timer > 0)
        {
            timer -= Time.deltaTime;
            yield return 0;
        }
    }

    public void CheckInternet() // 네트워크 상태 확인
    {
        if (!_isCheckingInternet)
        {
            StartCoroutine(CheckInternetSequence());
        }
    }

    private IEnumerator CheckInternetSequence()
    {
        _isCheckingInternet = true;
        // Reset before the request so that a true from an earlier probe never survives a failed
        // one.
        _isConnected = false;

        var _url = DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio ? "http://api.example/GetTime.php" : "https://www.google.com/";

        var _www = new WWW(_url);
        yield return WaitWWW(_www);

        var _output = _www.isDone ? _www.text.Trim() : null;

        if (!_www.isDone || string.IsNullOrEmpty(_output)) // 오프라인 상태일 경우
        {
            Debug.LogError("Error: WWW Unavailable");
        }
        else // 온라인 상태일 경우
        {
            _isConnected = true;
        }

        _isCheckingInternet = false;
    }
}
