using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using SimuldivUsuarios;

[AddComponentMenu("")]
public class AlfombraSalon: AlfombraDormitorio
{}
