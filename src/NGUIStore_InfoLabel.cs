/*
 * Removes this label's object at start once the saved in-app user flag is set.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NGUIStore_InfoLabel : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		if(ObscuredPrefs.GetBool("InAppUser", false) == true) Destroy(gameObject);
	}
}
