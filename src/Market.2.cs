/*
 * Serializable holder of one dictionary mapping string keys to integers.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Market
{
	public Dictionary<string, int> _MarketDictionary = new Dictionary<string, int>();

	// Dictionary: CharaId, ProductId
}
