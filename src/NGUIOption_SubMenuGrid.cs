/*
 * Lays out the attached grid's children once on `Start`.
 */
using UnityEngine;

public class NGUIOption_SubMenuGrid : MonoBehaviour {
	void Start () {
		GetComponent<UIGrid>().Reposition();
	}
}
