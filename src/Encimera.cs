/*
 * Countertop furniture that uses Mobiliario's profile height checks, plus a colour and a target
 * GameObject set in the inspector.
 */
using System;

using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[AddComponentMenu("")]
public class Encimera: Mobiliario
{
    public Color color;
    public GameObject elementoColor;

    public override String getNombre()
    {
        return "Encimera";
    }
}
