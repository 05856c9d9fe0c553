/*
 * Derives stair measurements from a mesh. RampaUtil supplies a sorted map from positions to
 * heights, from which the code reads the number of distinct heights, the riser height and the
 * tread depth. The total height is the height span plus one riser.
 */
using UnityEngine;
using System.Collections.Generic;
public static class EscaleraUtil {

    public class EscaleraProperties
    {
        public float altura = 0;
        public int escalones = 0;
        public float alturaTabica = 0;
        public float anchuraHuella = 0;
    }

    public static EscaleraProperties getProperties(Mesh mesh, Vector3 scale)
    {
        EscaleraProperties properties = new EscaleraProperties();
        
        SortedDictionary<Vector2, float> dicAltura = RampaUtil.getDiccionarioAlturas(mesh, scale);

        float mayorAltura = float.MinValue;
        float menorAltura = float.MaxValue;
        HashSet<float> escalones = new HashSet<float>();
        HashSet<float> depthHuella = new HashSet<float>();
        
        bool primeraIteracion = true;
        float ultima = 0;
        float depth;
        
        // Consecutive keys that differ in y give the tread depth, so each nonzero rounded
        // difference is collected. Each height joins the set of step levels.
        foreach (KeyValuePair<Vector2, float> x in dicAltura)
        {
            if (primeraIteracion)
            {
                primeraIteracion = false;
                ultima = x.Key.y;
            }
            else
            {
                depth = Mathf.Abs(MetricsUtil.roundValue(x.Key.y - ultima));
                if (depth != 0) depthHuella.Add(depth);
                ultima = x.Key.y;
            }

            if (x.Value > mayorAltura) mayorAltura = x.Value;
            if (x.Value < menorAltura) menorAltura = x.Value;
            escalones.Add(x.Value);
        }

        properties.escalones = escalones.Count;
        
        HashSet<float> tabicas = new HashSet<float>();
        
        float ultimaAltura = 0;
        float altura;
        primeraIteracion = true;

        // Differences between successive distinct heights, taken in the set's enumeration order,
        // give the candidate riser heights.
        foreach (float x in escalones)
        {

            if (primeraIteracion)
            {
                primeraIteracion = false;
                ultimaAltura = x;
            }
            else
            {
                altura = Mathf.Abs(MetricsUtil.roundValue(ultimaAltura - x));
                if (altura != 0) tabicas.Add(altura);
                ultimaAltura = x;
            }
        }
        
        // A riser counts only when it is uniform: two or more distinct values give 0, one value
        // gives itself, and none leaves 0. Tread depth follows the same rule below.
        if (tabicas.Count > 1)
        {
            properties.alturaTabica = 0;
        }
        else
        {
            foreach (float t in tabicas)
            {
                properties.alturaTabica = t;
            }
        }       
        
        if (depthHuella.Count > 1)
        {
            properties.anchuraHuella = 0;
        }
        else
        {
            foreach (float t in depthHuella)
            {
                properties.anchuraHuella = t;
            }
        }

        // Example: heights 0, 0.17 and 0.34 give three steps, a riser of 0.17 and altura 0.34 +
        // 0.17 = 0.51. On an empty map the sentinels remain and altura becomes negative infinity.
        properties.altura = mayorAltura - menorAltura + properties.alturaTabica;

        return properties;
    }

}
