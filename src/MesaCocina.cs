/*
 * Kitchen table using Mobiliario's height checks; it shares the name Mesa with MesaSalon.
 */
using System;

using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[AddComponentMenu("")]
public class MesaCocina: Mobiliario
{
    public override String getNombre()
    {
        return "Mesa";
    }
}
