/*
 * Turns a length in meters into a display value with a unit label, and rounds floats to a set
 * number of decimals.
 */
using UnityEngine;

public static class MetricsUtil {
	private const int DECIMALES_DEFECTO = 2;
	private const float TO_CENTIMETER = 1;
	private const float TO_MILIMETER = 0.01f;
	public static float[] METRICS_VALUES = {TO_CENTIMETER, TO_CENTIMETER * 100, TO_CENTIMETER * 1000 };
	public static string getUnitName(float valor ) {
		if(Mathf.Abs(valor) < TO_MILIMETER){
			return "mm";
		}
		if(Mathf.Abs(valor) < TO_CENTIMETER){
			return "cm";
		}
		return "m";
	}
	/// <summary>
	/// Values below 0.01 are scaled to millimeters, values below 1 to centimeters, and the rest
	/// stay in meters. For example, 0.25 gives 25 cm and 2.5 stays 2.5 m.
	/// </summary>
	public static float getUnitValue(float valor ) {
		if(Mathf.Abs(valor) < TO_MILIMETER){
			valor *= METRICS_VALUES[(int)METRICS.MILIMETROS];
		}else if(Mathf.Abs(valor) < TO_CENTIMETER){
			valor *= METRICS_VALUES[(int)METRICS.CENTIMETROS];
		}
		return valor;
	}

	public enum METRICS {METROS = 0, CENTIMETROS = 1, MILIMETROS = 2};

	public static string getUnit(float valor){
		return getUnitValue(valor)+" "+getUnitName(valor);
	}

	public static float roundValue(float valor){		
		return roundValue(valor, DECIMALES_DEFECTO);
	}
	
	/// <summary>
	/// Math.Round on a double rounds midpoints to even by default.
	/// </summary>
	public static float roundValue(float valor, int decimales){		
		return (float) System.Math.Round(valor, decimales);
	}
}
