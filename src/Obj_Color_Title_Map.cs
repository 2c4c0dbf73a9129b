/*
 * Obj_Color subclass whose Start is empty, so it changes no colors.
 */
using UnityEngine;

public class Obj_Color_Title_Map : Obj_Color
{
    private void Start()
    {
    }
}
