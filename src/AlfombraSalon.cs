/*
 * Keeps the bedroom rug's behaviour under a distinct type name, which Salon matches by name.
 */
using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[AddComponentMenu("")]
public class AlfombraSalon: AlfombraDormitorio
{}
