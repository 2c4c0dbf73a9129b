/*
 * Declares an empty component that has no fields and no behaviour of its own.
 */
using UnityEngine;

public class NGUIInvasion_Coin : MonoBehaviour {
}
