using System;

using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using SimuldivUsuarios;

[AddComponentMenu("")]
public class MesaSalon: Mobiliario
{
    public override String getNombre()
    {
        return "Mesa";
    }
}
