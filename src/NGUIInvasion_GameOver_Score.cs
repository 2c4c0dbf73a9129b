/*
 * Shows this run's score and the stored best score, and plays a best-mark animation when this
 * run's score matches the best. The best is written and read through Util.PlayerPref.SetHighestInt
 * under the key InvasionBestScore, and that call's return value is what gets displayed.
 */
using UnityEngine;

public class NGUIInvasion_GameOver_Score : MonoBehaviour {
    UISprite _BestMarkSprite;
    TweenScale _BestMarkTweenScale;
    TweenAlpha _BestMarkTweenAlpha;

    UILabel _ScoreLabel;
    NGUILabel_Localization _BestScoreLabel;
    void Awake()
    {
        _BestMarkSprite = transform.Find("bestMark_Sprite").GetComponent<UISprite>();
        _BestMarkTweenScale = transform.Find("bestMark_Sprite").GetComponent<TweenScale>();
        _BestMarkTweenAlpha = transform.Find("bestMark_Sprite").GetComponent<TweenAlpha>();

        _ScoreLabel = transform.Find("currentScore_Label").GetComponent<UILabel>();
        _BestScoreLabel = transform.Find("bestScore_Label").GetComponent<NGUILabel_Localization>();
    }
    void Start() {
        // Hides the mark until ShowBestMark plays its scale and alpha tweens.
        _BestMarkSprite.alpha = 0f;
    }
    public void SetScore(int score) {
        _ScoreLabel.text = score.ToString();

        string _bestText = Util.Other.FindText(DataManager.TextNodeList, "NO", 40209, OptionManager.Language);
        int _best = Util.PlayerPref.SetHighestInt("InvasionBestScore", score);

        _BestScoreLabel.SetText(_bestText + " " + _best.ToString());

        // A zero score never shows the mark, even when it equals the stored best.
        if (score != 0 && score == _best) {
            // Invoke looks the method up by name, so renaming ShowBestMark would break the delayed
            // call.
            Invoke("ShowBestMark", 0.5f);
        }
    }

    void ShowBestMark() {
        _BestMarkTweenScale.Play(true);
        _BestMarkTweenAlpha.Play(true);
    }
}
