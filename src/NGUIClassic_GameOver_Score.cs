/*
 * Shows the final score and the best score for the current level, passes the score on to be stored
 * as the level's best, and plays the best-mark tweens when this run equals the best.
 */
using UnityEngine;
using Lib;

public class NGUIClassic_GameOver_Score : MonoBehaviour
{
    private UISprite _BestMarkSprite;
    private TweenScale _BestMarkTweenScale;
    private TweenAlpha _BestMarkTweenAlpha;
    private UILabel _ScoreLabel;
    private NGUILabel_Localization _BestScoreLabel;

    //< Awake, Start
    private void Awake()
    {
        _BestMarkSprite = transform.Find("bestMark_Sprite").GetComponent<UISprite>();
        _BestMarkTweenScale = transform.Find("bestMark_Sprite").GetComponent<TweenScale>();
        _BestMarkTweenAlpha = transform.Find("bestMark_Sprite").GetComponent<TweenAlpha>();
        _ScoreLabel = transform.Find("currentScore_Label").GetComponent<UILabel>();
        _BestScoreLabel = transform.Find("bestScore_Label").GetComponent<NGUILabel_Localization>();
    }
    private void Start()
    {
        // The best mark starts invisible; only ShowBestMark's tweens reveal it.
        _BestMarkSprite.alpha = 0f;
    }

    //< Custom method
    public void SetScore(int score)
    {
        _ScoreLabel.text = score.ToString();
        string _bestText = Util.Other.FindText(DataManager.TextNodeList, "NO", 40209, OptionManager.Language);
        int _bestScore = 0;
        // SetHighestInt gets this score under the level's key, and the value it returns is shown
        // as the best.
        if (ClassicManager._level == 0) _bestScore = Util.PlayerPref.SetHighestInt("ClassEasyBestScore", score);
        else if (ClassicManager._level == 1) _bestScore = Util.PlayerPref.SetHighestInt("ClassNormBestScore", score);
        else _bestScore = Util.PlayerPref.SetHighestInt("ClassHardBestScore", score);
        _BestScoreLabel.SetText(_bestText + " " + _bestScore.ToString());
        // Invoke finds ShowBestMark by name after half a second, so renaming that method silently
        // stops the mark.
        if (score == _bestScore) Invoke("ShowBestMark", 0.5f);
    }
    private void ShowBestMark()
    {
        _BestMarkTweenScale.Play(true);
        _BestMarkTweenAlpha.Play(true);
    }
}
