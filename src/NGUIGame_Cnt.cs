/*
 * Animates one pooled "+ amount" label. OnEnable picks a coroutine by _isWorldPos, so the pool
 * must set the public fields before it activates the object. Both coroutines fade in at 5 per
 * second (about 0.2 s) and fade out at 1 per second (about 1 s) while drifting upward. Each then
 * deactivates the object, OnDisable clears it, and the pool can hand it out again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIGame_Cnt : MonoBehaviour {

  public Color _Color;
  public int _amount;
  public Vector2 _TargetPos;
  public bool _isWorldPos;
  private UILabel _Label;

  void Awake() {
    _Label = GetComponent<UILabel>();
  }

  void OnEnable() {
    if (_isWorldPos == true) {
      StartCoroutine(CntEffectForWorld());
    }
    else {
      StartCoroutine(CntEffectForUI());
    }
  }

  // 월드위치에 있는 오브젝트에서 나오는 Cnt용 코루틴
  IEnumerator CntEffectForWorld() {
    _Label.color = _Color;
    _Label.alpha = 0f;
    _Label.text = "+ " + _amount;
    // The world label uses depth 0, and the UI variant uses depth 2.
    _Label.depth = 0;
    Vector2 _Pos = UIPos(_TargetPos);
    float _yPos = 0f;
    transform.localPosition = _Pos;
    while(_Label.alpha < 1f) {
      _Label.alpha += 5f * Time.deltaTime;
      // Re-projecting _TargetPos every frame keeps the label over the world point while the camera
      // moves; the rise accumulates at 50 units per second on top of it.
      _Pos = UIPos(_TargetPos);
      _yPos += 50f * Time.deltaTime;
      _Pos.y += _yPos;
      transform.localPosition = _Pos;
      yield return 0;
    }
    while(_Label.alpha > 0f) {
      _Label.alpha -= 1f * Time.deltaTime;
      _Pos = UIPos(_TargetPos);
      _yPos += 50f * Time.deltaTime;
      _Pos.y += _yPos;
      transform.localPosition = _Pos;
      yield return 0;
    }
    gameObject.SetActive(false);
  }

  // UI용 Cnt 코루틴
  IEnumerator CntEffectForUI() {
    transform.localPosition = _TargetPos;
    _Label.color = _Color;
    _Label.alpha = 0f;
    _Label.text = "+ " + _amount;
    _Label.depth = 2;
    while(_Label.alpha < 1f) {
      _Label.alpha += 5f * Time.deltaTime;
      // Moves _TargetPos itself at 20 units per second; the pool overwrites it on the next reuse.
      _TargetPos.y += 20f * Time.deltaTime;
      transform.localPosition = _TargetPos;
      yield return 0;
    }
    while(_Label.alpha > 0f) {
      _Label.alpha -= 1f * Time.deltaTime;
      _TargetPos.y += 20f * Time.deltaTime;
      transform.localPosition = _TargetPos;
      yield return 0;
    }
    gameObject.SetActive(false);
  }

  /// <summary>
  /// Converts a point in three steps: main-camera world space to viewport, viewport to the layer-5
  /// UI camera's world space, then into the parent's local space.
  /// </summary>
  Vector2 UIPos(Vector2 WorldPos) {
    Vector2 _Pos = Camera.main.WorldToViewportPoint(WorldPos); // 월드좌표 뷰포트좌표계로
    _Pos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(_Pos); // 뷰포트좌표를 UI용 월드좌표로 변환
    return transform.parent.InverseTransformPoint(_Pos); // UI용 월드좌표를 UI용 로컬좌표로 변환
  }

  void OnDisable() {
    _Label.text = string.Empty;
    _Label.alpha = 0f;
    transform.localPosition = Vector2.zero;
  }

}
