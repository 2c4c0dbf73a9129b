/*
 * Fills the invasion leaderboard summary once the active server backend has data: the player's
 * high and total rank and score, and the time left. Solravio_UpdateLeaderboard waits for
 * registration, fetches rankings, then refreshes every 15 seconds while the coroutine lives.
 * Talnerix_UpdateLeaderboard fetches once. SetRankInfo reads the static GarneTixLeaderboard data
 * and starts coroutines that count the score labels toward their targets and tick the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using static Lib.Enum;

public class NGUISelect_Invasion_Leaderboard : MonoBehaviour
{
	/// <summary>
	/// Static, so other code can set it before this screen starts; it is cleared once the first
	/// ranking fetch has opened the leaderboard.
	/// </summary>
	public static bool _isLoadLeaderboard = false;
 	
 	private void Start()
	{
		UILabel _Label = transform.Find("time_Container/time_Label").GetComponent<UILabel>();
		// Hidden until the countdown coroutine fades it in, and stays hidden if there is no time
		// data.
		_Label.alpha = 0;
 
		if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
		{
 			StartCoroutine(Solravio_UpdateLeaderboard());
 		}
		else if (DataManager.ServerDeveloper == ServerDeveloper.Talnerix)
		{
			StartCoroutine(Talnerix_UpdateLeaderboard(30));
		}
	}
	
	private IEnumerator Solravio_UpdateLeaderboard()
	{
		// No ranking request is sent until the player is registered and has a user id.
		yield return new WaitUntil(() => PlayerInfo_Solravio.IsRegistered && PlayerInfo_Solravio.IsUserID);
		ServerManager_Solravio.Instance.GetRanking();
		// _isGettingRanking serves as the completion flag for the request.
		yield return new WaitWhile(() => ServerManager_Solravio.Instance._isGettingRanking);
		
		if (_isLoadLeaderboard)
		{
			_isLoadLeaderboard = false;
			SelectManager.Instance.InvasionLeaderboardButton();
		}
		
		while (true)
		{
			SetRankInfo();
			yield return new WaitForSeconds(15);
			ServerManager_Solravio.Instance.GetRanking();
			yield return new WaitWhile(() => ServerManager_Solravio.Instance._isGettingRanking);
		}
 	}
	
	private IEnumerator Talnerix_UpdateLeaderboard(int count)
	{
		yield return new WaitUntil(() => PlayerInfo_Talnerix.IsRegistered && PlayerInfo_Talnerix.IsNickname);
		ServerManager_Talnerix.Instance.GetScoreBoard(count);
		// Waits until both the high and total score boards have finished loading.
		yield return new WaitWhile(() => ServerManager_Talnerix.Instance._isGettingHighScoreBoard || ServerManager_Talnerix.Instance._isGettingTotalScoreBoard);
		
		SetRankInfo();
	}

	private void SetRankInfo()
	{
		if (GarneTixLeaderboard.PlayerHighData != null)
		{
			UILabel _HighRankLabel = transform.Find("highScore_Container/highRank_Label").GetComponent<UILabel>();
			_HighRankLabel.text = GarneTixLeaderboard.PlayerHighData._ranking.ToString();
				
			UILabel _HighScoreLabel = transform.Find("highScore_Container/highScore_Label").GetComponent<UILabel>();
			StartCoroutine(Counter(_HighScoreLabel, GarneTixLeaderboard.PlayerHighData._score));
		}
 		
		if (GarneTixLeaderboard.PlayerTotalData != null)
		{
			UILabel _TotalRankLabel = transform.Find("totalScore_Container/totalRank_Label").GetComponent<UILabel>();
			_TotalRankLabel.text = GarneTixLeaderboard.PlayerTotalData._ranking.ToString();
			
			UILabel _TotalScoreLabel = transform.Find("totalScore_Container/totalScore_Label").GetComponent<UILabel>();
			StartCoroutine(Counter(_TotalScoreLabel, GarneTixLeaderboard.PlayerTotalData._score));
		}
 		
		if (GarneTixLeaderboard.TimeData != null)
		{
			StartCoroutine(Counter(GarneTixLeaderboard.TimeData._EndDT));
		}
	}
 	
	private IEnumerator Counter(UILabel label, int score)
	{
		// Counting starts from the number the label shows now, so its text must be an integer or
		// int.Parse throws.
		int _score = int.Parse(label.text);
 
		while (_score != score)
 		{
 			if (_score < score)
 			{
 				// Each frame moves a tenth of the remaining gap, with a minimum of 1: from 0
 				// toward 1000 the steps are 100, then 90, and so on, ending in steps of 1.
 				_score += Mathf.Max(1, Mathf.RoundToInt((float)(score - _score) * 0.1f));
 			}
 			else if(_score > score)
 			{
 				_score -= Mathf.Max(1, Mathf.RoundToInt((float)(_score - score) * 0.1f));
 			}
 
 			label.text = _score.ToString();
 			yield return 0;
 		}
 		
		label.text = score.ToString();
	}
 	
	private IEnumerator Counter(System.DateTime endTime)
	{
		UILabel _Label = transform.Find("time_Container/time_Label").GetComponent<UILabel>();
		float _timer = 0;
 
		// Compared with DataManager.CetDateTimeNow, so endTime must be on that same clock.
		System.TimeSpan _Time = endTime - DataManager.CetDateTimeNow;
		// D1 gives at least one digit, e.g. 1 day 3 h 5 min shows "1D 3H 5M LEFT".
		_Label.text = string.Format("{0:D1}D {1:D1}H {2:D1}M LEFT", _Time.Days, _Time.Hours, _Time.Minutes);
 
		while (_Time.TotalSeconds > 0)
		{
			// _Time is only recomputed about every 20 seconds, so both the text and the loop's
			// exit check can lag behind by up to that long.
			if (_timer > 20)
			{
				_Time = endTime - DataManager.CetDateTimeNow;
				_Label.text = string.Format("{0:D1}D {1:D1}H {2:D1}M LEFT", _Time.Days, _Time.Hours, _Time.Minutes);
				_timer = 0;
			}
 
			if (_Label.alpha < 1)
			{
				// Fades in over roughly a quarter second.
				_Label.alpha += 4 * Time.deltaTime;
			}
 
			_timer += Time.deltaTime;
			yield return 0;
		}
		
		_Label.text = "0D 0H 0M LEFT";
	}
}
