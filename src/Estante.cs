/*
 * Shelf furniture that takes all its height checks from Mobiliario.
 */
using System;

using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[AddComponentMenu("")]
public class Estante: Mobiliario
{

    public override String getNombre()
    {
        return "Estante";
    }
}
