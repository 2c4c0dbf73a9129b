/*
 * Drives a skill button whose icon sprite's fillAmount works as a cooldown gauge. Each frame
 * Update checks that gauge. When it reaches exactly full, Update replays the button's scale tween
 * and starts a background pulse. The _backgroundEffect flag limits this to once per refill, and
 * any fill below 1 clears the flag and stops the tween. SetActiveSkill stores the delegate that
 * OnClick runs. Pressing the button only scales the icon, and releasing it snaps the icon back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIGame_ActiveSkillButton : MonoBehaviour {

  private EventDelegate _Event;

  private TweenScale _TweenScale;
  private TweenScale _IconTweenScale;
  private UISprite _IconSprite;
  private UISprite _BackgroundSprite;
  private Vector2 _BackgroundScale;
  /// <summary>
  /// Starts true, so an icon that is already full at startup gives no pulse; the gauge must first
  /// drop below 1.
  /// </summary>
  private bool _backgroundEffect = true;
  private Vector2 _StartScale = new Vector2(0.75f, 0.75f);

  void Awake() {
    _TweenScale = gameObject.GetComponent<TweenScale>();
    _IconTweenScale = transform.Find("skillIcon_Sprite").GetComponent<TweenScale>();
    _IconSprite = transform.Find("skillIcon_Sprite").GetComponent<UISprite>();
    _BackgroundSprite = transform.Find("background_Sprite").GetComponent<UISprite>();
  }

  void Start() {
    _BackgroundSprite.alpha = 0f;
  }

  void Update() {
    // This is an exact float comparison, so the pulse fires only when the fill is set to exactly
    // 1.
    if (_IconSprite.fillAmount == 1f) {
      if (!_backgroundEffect) {
        _backgroundEffect = true;
        _TweenScale.ResetToBeginning();
        _TweenScale.Play(true);
        StartCoroutine(BackgroundEffect());
      }
    }
    else {
      if (_backgroundEffect) {
        _backgroundEffect = false;
        _TweenScale.enabled = false;
      }
    }
  }

  public void SetActiveSkill(EventDelegate eventDelegate) {
    _Event = eventDelegate;
    _TweenScale.ResetToBeginning();
    _TweenScale.Play(true);
  }

  IEnumerator BackgroundEffect() {
    // Resetting to 0.75 at each pulse keeps repeated pulses from adding their growth together.
    _BackgroundSprite.transform.localScale = _StartScale;
    _BackgroundScale = _BackgroundSprite.transform.localScale;
    while(_BackgroundSprite.alpha < 1f) {
      // At 10 alpha per second the fade-in takes about 0.1 s, and the scale grows about 0.25 in
      // that time (0.75 to roughly 1.0); the fade-out adds about 0.25 more.
      _BackgroundSprite.alpha += 10f * Time.deltaTime;
      _BackgroundScale.x += 2.5f * Time.deltaTime;
      _BackgroundScale.y += 2.5f * Time.deltaTime;
      _BackgroundSprite.transform.localScale = _BackgroundScale;
      yield return 0;
    }
    while(_BackgroundSprite.alpha > 0f) {
      _BackgroundSprite.alpha -= 10f * Time.deltaTime;
      _BackgroundScale.x += 2.5f * Time.deltaTime;
      _BackgroundScale.y += 2.5f * Time.deltaTime;
      _BackgroundSprite.transform.localScale = _BackgroundScale;
      yield return 0;
    }
  }

  void OnPress(bool isPressed) {
    if (isPressed) {
      IconTweenScale(isPressed);
    }
    else {
      // On release the running icon tween is stopped and the icon scale is set straight back to 1.
      _IconTweenScale.enabled = false;
      _IconSprite.transform.localScale = Vector2.one;
    }
  }

  // OnPress에서 물리텍스쳐 적용 안시키려고 구분
  void OnClick() {
    // Uses the delegate stored by SetActiveSkill.
    _Event.Execute();
  }

  void IconTweenScale(bool isForward) {
    _IconTweenScale.ResetToBeginning();
    _IconTweenScale.Play(isForward);
  }

}
