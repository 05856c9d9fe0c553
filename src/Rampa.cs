using UnityEngine;
#if(UNITY_EDITOR)
using UnityEditor;
#endif

[ExecuteInEditMode()]
[AddComponentMenu("")]
public class Rampa : Entidad
{
    public Material materialRampa;

    public bool franjas;
    public bool antideslizante;

    public GameObject barandillaIzquierda;
    public GameObject barandillaDerecha;

    private static RampaXML xml;

	
	public Rampa()
	{
	}
	
	override public void cargaNormativa()
	{
        base.cargaNormativa();
        if (xml == null)
        {
            xml = new RampaXML();
            xml.loadXML();
        }
	}

    private static void logXML()
    {
        Debug.Log("XML RAMPAS:");
        Debug.Log("ancho mínimo:" + xml.anchoMin);
        Debug.Log("longitud máxima:" + xml.longitudMax);
        Debug.Log("Altura libre de obstáculos: " + xml.alturaLibreObstaculos);
        RampaXML.Pendiente[] pendientes = xml.pendientes;
        int i = 1;
        foreach (RampaXML.Pendiente pendiente in pendientes)
        {
            Debug.Log("Pendiente " + (i++) + ":");
            Debug.Log("Longitud Mínima: " + pendiente.longMin);
            Debug.Log("Longitud Máxima: " + pendiente.longMax);
            Debug.Log("Inclinación: " + pendiente.inclinacion);
        }
    }

    override public string getNombre()
    {
        return "Rampa";
    }

    override public bool tieneVentanaAccesibilidad()
    {
        return true;
    }

    override public bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);
        cargaNormativa();
        bool result = false;
        MeshRenderer biggerMesh = MeshUtil.getBiggestMesh(gameObject);

        
        if (biggerMesh != null)
        {
            result = true;
            if (!noScroll)
            {
                scroll = GUIBuilder.BeginScrollView(scroll);
            }
          	Vector3 meshSize = MeshUtil.getMeshSize(biggerMesh.gameObject);
            MeshFilter mf = biggerMesh.gameObject.GetComponent<MeshFilter>();
            float altura = RampaUtil.getHeight(mf.sharedMesh, biggerMesh.transform.lossyScale);

            float ancho = meshSize.x;
            float longitud = meshSize.z;

            float inclinacion = calculaInclinacion(altura, longitud);

            // Mostramos las medidas del modelo
            GUIBuilder.createAccesField("Ancho", ancho, ancho >= xml.anchoMin, ventanaSize.width);
            GUIBuilder.createInfoField("(Ancho Mínimo " + MetricsUtil.getUnitValue(xml.anchoMin) + " " + MetricsUtil.getUnitName(xml.anchoMin) + ")", ventanaSize.width);
            GUIBuilder.createAccesField("Longitud", longitud, longitud <= xml.longitudMax, ventanaSize.width);
            GUIBuilder.createInfoField("(Longitud Máxima " + MetricsUtil.getUnitValue(xml.longitudMax) + " " + MetricsUtil.getUnitName(xml.longitudMax) + ")", ventanaSize.width);

            // Hay que averiguar en qué tramo de pendientes la rampa que tenemos y comparar con la inclinación máxima de dicho tramo.
            RampaXML.Pendiente tramo = null;
            foreach (RampaXML.Pendiente actualPendiente in xml.pendientes)
            {

                if (longitud > actualPendiente.longMin && longitud <= actualPendiente.longMax)
                {
                    tramo = actualPendiente;
                }
            }
            if (tramo != null)
            {
                GUIBuilder.createAccesField("Pendiente", inclinacion, inclinacion <= tramo.inclinacion, "%", ventanaSize.width);
                GUIBuilder.createInfoField("(Inclinación Máxima " + tramo.inclinacion + "%)", ventanaSize.width);
            }

            SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
            if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.VisionReducida)
            {
                if (franjas)
                {
                    GUIBuilder.createPassLabel("La rampa cuenta con franjas de señalización de textura y color contrastado antes del primer escalón y después del último.", ventanaSize.width);
                }
                else
                {
                    GUIBuilder.createNoPassLabel("La rampa no cuenta con franjas de señalización de textura y color contrastado antes del primer escalón y después del último.", ventanaSize.width);
                }
            }


            if (antideslizante)
            {
                GUIBuilder.createPassLabel("El pavimento de la rampa es estable, antideslizante y sin rugosidades", ventanaSize.width);
            }
            else
            {
                GUIBuilder.createNoPassLabel("El pavimento de la rampa debe ser estable, antideslizante y sin rugodisades", ventanaSize.width);
            }

            if (inclinacion >= xml.barandillasPendiente && altura >= xml.barandillasAlturaSalvada)
            {
                if (barandillaIzquierda != null && barandillaDerecha != null)
                {
                    GUIBuilder.createPassLabel("La rampa tiene barandillas a ambos lados.", ventanaSize.width);
                }
                else
                {
                    GUIBuilder.createNoPassLabel("La rampa debe tener barandillas a ambos lados.", ventanaSize.width);
                }
            }
            else
            {
                if (barandillaIzquierda != null || barandillaDerecha != null)
                {
                    GUIBuilder.createPassLabel("La rampa cuenta con al menos una barandilla.", ventanaSize.width);
                }
                else
                {
                    GUIBuilder.createNoPassLabel("La rampa debe tener al menos una barandilla en uno de sus lados.", ventanaSize.width);
                }
            }
            if (!noScroll)
            {
                GUIBuilder.EndScrollView();
            }

            // Obstaculos altura

            Ficticia[] obstaculos = GetComponentsInChildren<Ficticia>();
            if (obstaculos != null)
            {
                foreach (Ficticia obstaculo in obstaculos)
                {
                    if (obstaculo.checkAccesibilidad() == ACCESIBILIDAD.Nula) {
                        obstaculo.dibujaObstaculos(ventanaSize);
                    }
                }
            }
            
        }
        return result;
    }

    override public Entidad.ACCESIBILIDAD checkAccesibilidad()
    {
        cargaNormativa();
        MeshRenderer biggerMesh = MeshUtil.getBiggestMesh(gameObject);

        if (biggerMesh != null)
        {
            Vector3 meshSize = MeshUtil.getMeshSize(biggerMesh.gameObject);
            MeshFilter mf = biggerMesh.gameObject.GetComponent<MeshFilter>();
            float altura = RampaUtil.getHeight(mf.sharedMesh, biggerMesh.transform.lossyScale);

            float ancho = meshSize.x;
            float longitud = meshSize.z;

            float inclinacion = calculaInclinacion(altura, longitud);

            if (ancho < xml.anchoMin)
            {
                return ACCESIBILIDAD.Nula;
            }

            if (longitud > xml.longitudMax)
            {
                return ACCESIBILIDAD.Nula;
            }

            RampaXML.Pendiente tramo = null;
            foreach (RampaXML.Pendiente actualPendiente in xml.pendientes)
            {

                if (longitud > actualPendiente.longMin && longitud <= actualPendiente.longMax)
                {
                    tramo = actualPendiente;
                }
            }
            
            if (tramo != null && inclinacion > tramo.inclinacion)
            {
                return ACCESIBILIDAD.Nula;
            }

            SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
            if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.VisionReducida)
            {
                if (!franjas)
                {
                    return ACCESIBILIDAD.Nula;
                }
            }

            if (!antideslizante)
            {
                return ACCESIBILIDAD.Nula;
            }

            if (inclinacion >= xml.barandillasPendiente && altura >= xml.barandillasAlturaSalvada)
            {
                if (barandillaIzquierda == null || barandillaDerecha == null)
                {
                    return ACCESIBILIDAD.Nula;
                }
            }
            else
            {
                if (barandillaIzquierda == null && barandillaDerecha == null)
                {
                    return ACCESIBILIDAD.Nula;
                }
            }

            Ficticia[] obstaculos = GetComponentsInChildren<Ficticia>();
            if (obstaculos != null)
            {
                foreach (Ficticia obstaculo in obstaculos)
                {
                    if (obstaculo.checkAccesibilidad() == ACCESIBILIDAD.Nula)
                    {
                        return ACCESIBILIDAD.Nula;
                    }
                }
            }

        }

        return ACCESIBILIDAD.Total;
    }

    private float calculaInclinacion(float altura, float profundidad)
    {
        float result = -1;
        if (profundidad != 0){
            result = altura / profundidad;
        }
        return result * 100;
    }

    public void setMaterial(Material mat)
    {
        materialRampa = mat;
        MeshRenderer biggerMesh = MeshUtil.getBiggestMesh(gameObject);

        if (biggerMesh != null)
        {
            ColorUtil.aplicarMaterialRecur(mat, biggerMesh.gameObject);
        }
    }
}
