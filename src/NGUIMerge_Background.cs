/*
 * Has no behaviour of its own; Start is empty.
 */
using UnityEngine;

public class NGUIMerge_Background : MonoBehaviour
{
    private void Start()
    {
    }
}
