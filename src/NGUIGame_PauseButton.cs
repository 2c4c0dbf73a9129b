/*
 * Runs the pause button. In Start it places itself 80 units below the top screen edge at a fixed
 * x, after first deactivating itself on a first play. It swaps sprites on press and release and
 * asks GameManager to pause on click.
 */
using UnityEngine;

public class NGUIGame_PauseButton : MonoBehaviour {

  private UISprite ngui_Sprite;

  void Awake() {
    ngui_Sprite = GetComponentInChildren<UISprite>();
  }

  void Start() {
    if (TitleManager._firstPlay) {
      gameObject.SetActive(false);
    }
    Vector2 _StartPos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(Vector2.one);
    _StartPos = transform.parent.InverseTransformPoint(_StartPos);
    // Fixed at x 575 instead of using the edge point's x.
    _StartPos.x = 575f;
    _StartPos.y -= 80f;
    transform.localPosition = _StartPos;
  }

	// NGUI에서 OnPress가 버튼 놓았을 때가 아니라 누를 때 발동
  void OnPress(bool b_isPressed) {
    if (b_isPressed) {
      ngui_Sprite.spriteName = "play_pauseBtn_on";
    }
    else {
      ngui_Sprite.spriteName = "play_pauseBtn_off";
    }
  }

  void OnClick() {
    // OnClick, not OnPress, starts the pause, so it happens only after a full press and release.
    GameManager.Instance.PauseButton(true);
  }

}
