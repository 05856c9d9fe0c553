/*
 * Wardrobe with Comoda's rounded-handle rule, shown under its own name.
 */
using System;


using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[AddComponentMenu("")]
public class Ropero : Comoda
{
    public override String getNombre()
    {
        return "Ropero";
    }
}
