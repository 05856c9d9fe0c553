/*
 * Marks a smoke and gas detector, which Cocina detects by this exact type name.
 */
using System;

using UnityEngine;

[AddComponentMenu("")]
public class DetectorHumos : Entidad
{
    public override String getNombre()
    {
        return "Detector de Gas y Humo";
    }
}
