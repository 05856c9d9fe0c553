/*
 * Loads the lists of profiles and users from an XML text resource. loadXML visits the children of
 * each ConfigUsuarios element. A Perfiles child becomes a new perfiles list and a Usuarios child a
 * new usuarios list; each is built by walking Perfil or Usuario elements and copying known
 * attributes into a plain object. Both lists stay null until their section is found.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class UsuariosXML
{
    public class Perfil
    {
        public int id;
        public string nombre;
    }

    /// <summary>
    /// Inside UsuariosXML this nested class hides the MonoBehaviour Usuario, so every Usuario
    /// reference here means this record.
    /// </summary>
    public class Usuario
    {
        public int id;
        /// <summary>
        /// Holds the id_perfil attribute, the id of a Perfil in perfiles; the link is not checked.
        /// </summary>
        public int perfil;
        public string nombre;
        public string descripcion;
        public string prefabName;
        public string escenaConfig;
    }

    private const string PATH = "Config/Usuarios";
    public List<Perfil> perfiles;
    public List<Usuario> usuarios;

    public void loadXML()
    {
        XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
        xmlDoc.XmlResolver = null;
        // A missing or non-text resource makes the cast null, and .bytes throws.
        xmlDoc.Load(new MemoryStream((Resources.Load(PATH) as TextAsset).bytes));
        XmlNodeList nodes = xmlDoc.GetElementsByTagName("ConfigUsuarios");
        foreach (XmlNode levelsNode in nodes)
        {
            foreach (XmlNode item in levelsNode)
            {
                if (item.Name == "Perfiles")
                {
                    // Each matching section replaces the list, so with repeated sections only the
                    // last one survives.
                    perfiles = procesaPerfiles(item);
                }
                else if (item.Name == "Usuarios")
                {
                    usuarios = procesaUsuarios(item);
                }
            }
        }
    }

    private List<Perfil> procesaPerfiles(XmlNode perfiles)
    {
        List<Perfil> perfs = new List<Perfil>();
        foreach (XmlNode item in perfiles)
        {
            // Text, comment and other element nodes are skipped by the name check.
            if (item.Name == "Perfil")
            {
                perfs.Add(procesaPerfil(item));
            }
        }
        return perfs;
    }

    private Perfil procesaPerfil(XmlNode item)
    {
        Perfil perfil = new Perfil();
        foreach (XmlAttribute atributo in item.Attributes)
        {
            if (atributo.Name == "id")
            {
                // int.Parse uses the current culture and throws on non-numeric or out-of-range
                // text, which stops the load.
                perfil.id = int.Parse(atributo.InnerText);
            }
            else if (atributo.Name == "nombre")
            {
                perfil.nombre = atributo.InnerText;
            }
        }
        return perfil;
    }

    private List<Usuario> procesaUsuarios(XmlNode usuarios)
    {
        List<Usuario> usus = new List<Usuario>();
        foreach (XmlNode item in usuarios)
        {
            if (item.Name == "Usuario")
            {
                usus.Add(procesaUsuario(item));
            }
        }
        return usus;
    }

    private Usuario procesaUsuario(XmlNode usuario)
    {
        Usuario user = new Usuario();
        // Attributes absent from the element leave the id fields at 0 and the string fields null.
        foreach (XmlAttribute atributo in usuario.Attributes)
        {
            if (atributo.Name == "id")
            {
                user.id = int.Parse(atributo.InnerText);
            }
            else if (atributo.Name == "id_perfil")
            {
                user.perfil = int.Parse(atributo.InnerText);
            }
            else if (atributo.Name == "nombre")
            {
                user.nombre = atributo.InnerText;
            }
            else if (atributo.Name == "descripcion")
            {
                user.descripcion = atributo.InnerText;
            }
            else if (atributo.Name == "prefab_name")
            {
                user.prefabName = atributo.InnerText;
            }
            else if (atributo.Name == "escena_config")
            {
                user.escenaConfig = atributo.InnerText;
            }
        }
        return user;
    }
}
