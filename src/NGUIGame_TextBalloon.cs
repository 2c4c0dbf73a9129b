/*
 * Shows text balloons over the player. Start picks a language suffix and shrinks the balloon
 * sprites to zero. ShowEventBalloons or ShowFeverBalloons then set a sprite and play a tween
 * group. For 1.25 seconds after each call, Update keeps the balloon on the player's screen
 * position. The fever sprite is set up only in the invasion play scene.
 */
using UnityEngine;

public class NGUIGame_TextBalloon : MonoBehaviour
{
    private bool _isActive;

    private UISprite _EventSprite;
    private UIPlayTween _PlayTween;

    private string _language;
    private Vector2 _PlayerPos;

    private void Awake()
    {
        _EventSprite = transform.Find("event_Sprite").GetComponent<UISprite>();
        _PlayTween = GetComponent<UIPlayTween>();
    }

    private void Start()
    {
        // Korean uses the English sprites; every other language uses its own name as the suffix.
        _language = OptionManager.Language != "Korean" ? OptionManager.Language : "English";

        // 이벤트 발동시 텍스트
        transform.Find("event_Sprite").localScale = Vector2.zero;
        transform.Find("eventWow_Sprite").localScale = Vector2.zero;

        // 광폭화 발동시 텍스트
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == Lib.Scn._13InvasionPlay)
        {
            transform.Find("fever_Sprite").GetComponent<UISprite>().spriteName = "play_text_kill_" + _language;
            transform.Find("fever_Sprite").GetComponent<UISprite>().MakePixelPerfect();
            transform.Find("fever_Sprite").localScale = Vector2.zero;
            transform.Find("feverWow_Sprite").localScale = Vector2.zero;
        }
    }

    /// <summary>
    /// Follows the player only while _isActive is set and a player exists.
    /// </summary>
    private void Update()
    {
        if (GameManager.Instance._Player && _isActive)
        {
            // The player's world position goes to the main camera's viewport, then to the UI
            // camera's world space, then to the parent's local space.
            _PlayerPos = Camera.main.WorldToViewportPoint(GameManager.Instance._Player.transform.position);
            _PlayerPos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(_PlayerPos);
            transform.localPosition = transform.parent.InverseTransformPoint(_PlayerPos);
        }
    }

    public void ShowEventBalloons(int eventIndex)
    {
        _isActive = true;
        // Index 0 is bomb guard, 1 is invincible and 2 is carpet bomb. Any other value only logs,
        // yet the tween still plays with the previous sprite.
        switch (eventIndex)
        {
            case 2:
                _EventSprite.spriteName = "play_text_carpetBomb_" + _language;
                break;
            case 1:
                _EventSprite.spriteName = "play_text_invincible_" + _language;
                break;
            case 0:
                _EventSprite.spriteName = "play_text_bombGuard_" + _language;
                break;
            default:
                Debug.Log("Wrong Index: " + eventIndex);
                break;
        }
        // Tween group 0 animates the event balloons; ShowFeverBalloons uses group 1 for the fever
        // balloons.
        _PlayTween.tweenGroup = 0;

        _PlayTween.Play(true);
        // Following ends after 1.25 seconds, and the balloon then stays where it last was.
        Invoke("StopFollow", 1.25f);
    }

    public void ShowFeverBalloons()
    {
        _isActive = true;
        _PlayTween.tweenGroup = 1;
        
        _PlayTween.Play(true);
        Invoke("StopFollow", 1.25f);
    }

    private void StopFollow()
    {
        _isActive = false;
    }
}
