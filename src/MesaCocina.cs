using System;

using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using SimuldivUsuarios;

[AddComponentMenu("")]
public class MesaCocina: Mobiliario
{
    public override String getNombre()
    {
        return "Mesa";
    }
}
