/*
 * Serializable card data: an application id, string-keyed integer attributes, and two paired skill
 * number and value slots.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Card
{
	public int _applicationID;

	public Dictionary<string, int> _cardInfoDictionary = new Dictionary<string, int>();

	public int[] _skillNoArray = new int[2];
	public float[] _skillValueArray = new float[2];

	public float[] _encryptionFloatArray = new float[2]; // 하드코딩 방지 암호화초
}
