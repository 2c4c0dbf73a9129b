/*
 * Shows the player's high score and total score from the leaderboard data, each counting up in its
 * own label. SetRank runs after a score upload has finished, and either value is skipped when its
 * data is null. The two counters run as separate coroutines, so they advance side by side.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NGUIInvasion_GameOver_Rank : MonoBehaviour {
    public void SetRank() {
        if (GarneTixLeaderboard.PlayerHighData != null) {
            UILabel _HighLabel = transform.Find("highScore_Container/highScore_Label").GetComponent<UILabel>();
            StartCoroutine(Counter(_HighLabel, GarneTixLeaderboard.PlayerHighData._score));
        }
        if (GarneTixLeaderboard.PlayerTotalData != null) {
            UILabel _TotalLabel = transform.Find("totalScore_Container/totalScore_Label").GetComponent<UILabel>();
            StartCoroutine(Counter(_TotalLabel, GarneTixLeaderboard.PlayerTotalData._score));
        }
    }

    /// <summary>
    /// Each frame the counter adds a tenth of the remaining gap, and once that tenth is 1 or less
    /// it adds single points. For example, a target of 1000 gives steps of 100, 90, 81 and so on.
    /// The step never exceeds the gap, so the count does not overshoot.
    /// </summary>
    IEnumerator Counter(UILabel label, int score) {
        int _score = 0;
        while (_score < score) {
            if ((score - _score) * 0.1f > 1f) {
                _score += Mathf.RoundToInt((score - _score) * 0.1f);
            }
            else {
                _score += 1;
            }
            label.text = _score.ToString();
            yield return 0;
        }
        // Sets the final text directly, which also covers a score of zero or less, where the loop
        // never runs.
        _score = score;
        label.text = _score.ToString();
    }
}
