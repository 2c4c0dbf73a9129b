/*
 * Serializable holder of one dictionary mapping string keys to strings.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlayerServerInfo
{
	public Dictionary<string, string> _IdentityDictionary = new Dictionary<string, string>();
}
