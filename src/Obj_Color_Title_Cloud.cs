/*
 * Holds a public _depth value; Start does nothing.
 */
using UnityEngine;

public class Obj_Color_Title_Cloud : Obj_Color
{
    public int _depth;

    private void Start()
    {
    }
}
