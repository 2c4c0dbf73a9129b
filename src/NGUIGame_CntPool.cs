/*
 * Keeps a pool of the count labels behind a lazily found or created singleton. Awake loads the
 * prefab, and Start makes _cntAmount inactive copies under this object. PooledCntLabel takes the
 * first inactive label, writes its fields and then activates it, so the label's OnEnable sees the
 * new values. When every label is busy, it adds one more and retries. CntForUI and CntForWorld
 * differ only in the isWorldPos flag they pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class NGUIGame_CntPool : MonoBehaviour {

  private static NGUIGame_CntPool _CntPool = null;

  private GameObject _CntLabel;
  private int _cntAmount = 3;

  private List<NGUIGame_Cnt> _CntList = new List<NGUIGame_Cnt>();

  public static NGUIGame_CntPool Instance {
    get {
      // Looks for an existing pool in the scene first; only when none exists does it build one on
      // a new GameObject.
      if (_CntPool == null) {
        _CntPool = FindObjectOfType(typeof(NGUIGame_CntPool)) as NGUIGame_CntPool;
        if (_CntPool == null) {
          GameObject _CntPoolContainer = new GameObject();
          _CntPoolContainer.name = "cntPool_Container";
          _CntPool = _CntPoolContainer.AddComponent<NGUIGame_CntPool>();
          Debug.Log("CntPool Created");
        }
      }
      return _CntPool;
    }
  }

	void Awake () {
    _CntLabel = Resources.Load<GameObject>("Prefabs/NGUI/label_AddCnt");
	}
	
	void Start () {
    PoolCnt();
	}

  void PoolCnt() {
    for (int i = 0; i < _cntAmount; i++) {
      GameObject _Cnt = Instantiate(_CntLabel);
      // Parenting to this object matters because the label converts positions through
      // transform.parent; the scale is reset to one after parenting.
      _Cnt.transform.parent = transform;
      _Cnt.transform.localScale = Vector3.one;
      _Cnt.SetActive(false);
      NGUIGame_Cnt _Script = _Cnt.GetComponent<NGUIGame_Cnt>();
      _CntList.Add(_Script);
    }
  }

  public NGUIGame_Cnt PooledCntLabel(Color color, int amount, Vector2 position, bool isWorldPos) {
    for (int i = 0; i < _CntList.Count; i++) {
      // A label counts as free only after its own coroutine has deactivated it.
      if (!_CntList[i].gameObject.activeInHierarchy) {
        _CntList[i]._Color = color;
        _CntList[i]._amount = amount;
        _CntList[i]._isWorldPos = isWorldPos;
        _CntList[i]._TargetPos = position;
        _CntList[i].gameObject.SetActive(true);
        return _CntList[i];
      }
    }
    GameObject _Cnt = Instantiate(_CntLabel);
    _Cnt.transform.parent = transform;
    _Cnt.transform.localScale = Vector3.one;
    _Cnt.SetActive(false);
    NGUIGame_Cnt _Script = _Cnt.GetComponent<NGUIGame_Cnt>();
    _CntList.Add(_Script);
    // The recursion finds the copy just added because it is inactive; the pool grows on demand and
    // is never shrunk here.
    return PooledCntLabel(color, amount, position, isWorldPos);
  }

  public void CntForUI(Color color, int amount, Vector2 position) {
    PooledCntLabel(color, amount, position, false);
  }

  public void CntForWorld(Color color, int amount, Vector2 position) {
    PooledCntLabel(color, amount, position, true);
  }

}
