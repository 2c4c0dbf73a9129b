/*
 * Runs the pause panel. FadeEffect(true) marks the panel active, enables its collider, sets
 * GameManager._isPause and turns interaction off while fading in; FadeEffect(false) undoes each of
 * these while fading out. Update closes the panel once GameManager stops playing. Button 0 resumes
 * the game. Button 1 opens a confirmation popup that calls ToTitle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIGame_Pause : MonoBehaviour {

  private bool _isActive;
  private UIWidget _Widget;
  private Collider _Collider;

  void Awake() {
    _Widget = GetComponent<UIWidget>();
    _Collider = GetComponent<Collider>();
  }

  void Start() {
    _Widget.alpha = 0f;
  }

  public void StartPause(bool fadeEffect) {
    if (fadeEffect) {
      StartCoroutine(FadeEffect(true));
    }
    else {
      _Widget.alpha = 1f;
      // Alpha is already 1, so the fade-in loop exits at once while the flags are still set.
      StartCoroutine(FadeEffect(true));
    }
  }

  void Update() {
    if (_isActive && !GameManager.Instance._isPlaying) {
      StartCoroutine(FadeEffect(false));
    }
  }

  // Resume, Exit
  public void Button(int buttonIndex) {
    if (_isActive) {
      switch (buttonIndex) {
        case 1:
          // The method is bound by its name string, so renaming ToTitle breaks this binding.
          EventDelegate AllowToTitle = new EventDelegate(this, "ToTitle");
          Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50020, AllowToTitle);
          break;
        case 0:
          StartCoroutine(FadeEffect(false));
          break;
        default :
          Debug.Log("Wrong Index: " + buttonIndex);
          break;
      }
    }
  }

  void ToTitle() {
    // Clears the static pause flag before the main menu scene loads.
    GameManager._isPause = false;
    GameManager.Instance.LoadScene(Lib.Enum.SceneNum.MainMenu);
  }

  public IEnumerator FadeEffect(bool isIn) {
    if (isIn) {
      _isActive = true;
      _Collider.enabled = true;
      GameManager._isPause = true;
      GameManager.Instance._isInteractionOn = false;
      // Checking _isActive lets a later fade-out stop this fade-in partway.
      while (_Widget.alpha < 1f && _isActive) {
        _Widget.alpha += 5f * Time.deltaTime;
        yield return 0;
      }
    }
    else {
      _isActive = false;
      _Collider.enabled = false;
      GameManager._isPause = false;
      GameManager.Instance._isInteractionOn = true;
      while (_Widget.alpha > 0f && !_isActive) {
        _Widget.alpha -= 5f * Time.deltaTime;
        yield return 0;
      }
    }
  }

}
