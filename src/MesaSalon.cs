/*
 * Living-room table using Mobiliario's height checks under the name Mesa.
 */
using System;

using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[AddComponentMenu("")]
public class MesaSalon: Mobiliario
{
    public override String getNombre()
    {
        return "Mesa";
    }
}
