/*
 * Runs the game-over screen. It fades its widget in, shows the run's score, sends that score to
 * whichever server backend is configured, and shows the player's rank once the upload finishes.
 * Score and rank display are handed to child components found by path in Awake. Child buttons call
 * Button with an index: 0 returns to the invasion select scene, and 1 spends a key to retry, or
 * offers a popup leading to the store when no key is saved. Upload progress is polled through busy
 * flags on the server managers, and the Talnerix path branches on the returned API code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NGUIInvasion_GameOver : MonoBehaviour {
    /// <summary>
    /// Records which way the last fade went. Each fade loop also checks this flag, so starting the
    /// opposite fade stops a running one.
    /// </summary>
    bool _isActive;

    UIWidget _Widget;
    Collider _Collider;
    NGUIInvasion_GameOver_Score _Score;
    NGUIInvasion_GameOver_Rank _Rank;
    void Awake()
    {
        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();

        _Score = transform.Find("scoreBoard_Widget/score_Container").GetComponent<NGUIInvasion_GameOver_Score>();
        _Rank = transform.Find("scoreBoard_Widget/rank_Container").GetComponent<NGUIInvasion_GameOver_Rank>();
    }
    void Start() {
        Util.OtherNGUI.StatusBar(GameObject.Find("scene_Panel"), true);

        _Widget.alpha = 0f;
        StartCoroutine(FadeEffect(true));

        _Score.SetScore((int)InvasionManager.Instance._score);

        UpdateScoreBoard();
    }
    /// <summary>
    /// Index 0 goes back to the select scene, and index 1 retries at the cost of one key. Any other
    /// index only logs a message.
    /// </summary>
    public void Button(int buttonIndex) {
        switch (buttonIndex) {
            case 0:
                // The flag is static, so it keeps its value through the scene load that follows.
                NGUISelect_Invasion_Leaderboard._isLoadLeaderboard = true;
                GameManager.Instance.LoadSceneWithBar((int)SceneID.SELECT_INVASION, 3f);
                break;
            case 1:
                // A retry is allowed only when at least one key is saved. The key is taken and the
                // music stopped before the invasion scene reloads.
                if (MarketManager.SavedKey > 0) {
                    MarketManager.KeyTakeValue(1);
                    AudioManager.Instance.StopBGM();
                    GameManager.Instance.LoadSceneWithBar((int)SceneID.INVASION);
                }
                else {
                    // The callback is bound by the method's name, so renaming ToStore would break
                    // this link.
                    Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50089, new EventDelegate(this, "ToStore"));
                }
                break;
            default:
                Debug.Log("Wrong Index");
                break;
        }
    }
    void ToStore() {
        StoreManager.TabIndex = 2;
        GameManager.Instance.LoadScene((int)SceneID.STORE);
    }

    /// <summary>
    /// Only the two listed backends are handled. For any other value nothing is uploaded and the
    /// rank is never shown.
    /// </summary>
    void UpdateScoreBoard() {
        if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio) {
            StartCoroutine(Solravio_UpdateScore());
        }
        else if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Talnerix) {
            StartCoroutine(Talnerix_UpdateScoreBoard());
        }
    }

    /// <summary>
    /// Sends six strings in a fixed order: score, card level, card number, colour number, and the
    /// first two skill numbers. It then waits until the busy flag clears and shows the rank
    /// whatever the result. _skillNoArray needs at least two entries.
    /// </summary>
    IEnumerator Solravio_UpdateScore() {
        List<string> _userStringList = new List<string>();
        _userStringList.Add(InvasionManager.Instance._score.ToString());
        _userStringList.Add(SelectManager._Card._cardInfoDictionary["level"].ToString());
        _userStringList.Add(SelectManager._Card._cardInfoDictionary["cardNo"].ToString());
        _userStringList.Add(SelectManager._Card._cardInfoDictionary["colorNo"].ToString());
        _userStringList.Add(SelectManager._Card._skillNoArray[0].ToString());
        _userStringList.Add(SelectManager._Card._skillNoArray[1].ToString());
        ServerManager_Solravio.Instance.UpdateScore(_userStringList);

        yield return new WaitWhile(() => (ServerManager_Solravio.Instance._isUpdatingScore));

        _Rank.SetRank();
    }
    IEnumerator Talnerix_UpdateScoreBoard() {
        ServerManager_Talnerix.Instance.UpdateScore((int)InvasionManager.Instance._score, SelectManager._Card);
        yield return new WaitWhile(() => (ServerManager_Talnerix.Instance._isUpdatingScore));

        if (ServerManager_Talnerix.Instance._updateScoreApiCode == 100) {
            ServerManager_Talnerix.Instance.GetScoreBoard(30);
            // Code 100 leads to fetching a board of 30 entries. The wait lasts until both the
            // high-score and total-score fetches have finished.
            yield return new WaitWhile(() => (ServerManager_Talnerix.Instance._isGettingHighScoreBoard || ServerManager_Talnerix.Instance._isGettingTotalScoreBoard));
            _Rank.SetRank();
        }
        else if (ServerManager_Talnerix.Instance._updateScoreApiCode == -100) {
            // The popup's callback is UpdateScoreBoard, so confirming it runs the whole upload
            // again.
            Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50096, new EventDelegate(UpdateScoreBoard));
        }
        else if (ServerManager_Talnerix.Instance._updateScoreApiCode >= 900) {
            Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50095);
        }
        else if (ServerManager_Talnerix.Instance._updateScoreApiCode == 0) {
            Debug.LogWarning("Null Register/Nickname");
        }
    }

    /// <summary>
    /// Fading in enables the collider and raises alpha at 2 per second. Fading out disables the
    /// collider first and destroys the whole object when the loop ends.
    /// </summary>
    IEnumerator FadeEffect(bool isIn) {
        if (isIn) {
            _isActive = true;
            _Collider.enabled = true;

            while (_Widget.alpha < 1f && _isActive) {
                _Widget.alpha += 2f * Time.deltaTime;
                yield return 0;
            }
        }
        else {
            _isActive = false;
            _Collider.enabled = false;

            while (_Widget.alpha > 0f && !_isActive) {
                _Widget.alpha -= 2f * Time.deltaTime;
                yield return 0;
            }
            Destroy(gameObject);
        }
    }
}
