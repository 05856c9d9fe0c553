/*
 * Walks a GameObject and all its descendants depth-first. It gives each renderer a copied material
 * with a new color, main texture or texture scale, or assigns one shared material directly. It
 * also reads back the first color, texture or scale it finds. Color and texture methods skip
 * renderers whose shader is the transparent diffuse one. Getters stop at the first object that
 * qualifies, or search children until a non-default value turns up.
 */
using UnityEngine;

public static class ColorUtil
{    
    private const string TRANSPARENT = "Transparent/Diffuse";
	/// <summary>
	/// Texture property names that aplicarTextureScaleRecur scales; all three get the same scale.
	/// </summary>
	private static string[] TEXTURES = new string[] {"_MainTex", "_BumpMap", "_ParallaxMap"};
	public static void aplicarTextureScaleRecur(Vector2 textureScale, GameObject objeto ) 
	{
		if (objeto!=null) 
		{
			if (objeto.renderer != null && objeto.renderer.sharedMaterial != null) 
			{
				// Copying means other objects that share the original material keep their scale;
				// each renderer gets its own copy.
				Material material = new Material(objeto.renderer.sharedMaterial);
				
				foreach (string nombreTextura in TEXTURES) 
				{
					material.SetTextureScale(nombreTextura,textureScale);
				}
				
				objeto.renderer.sharedMaterial = material;
			}
			foreach (Transform t in objeto.transform) 
			{
				aplicarTextureScaleRecur(textureScale, t.gameObject);
			}
		}
	}
	
	public static Vector2 getFirstTextureScale(GameObject objeto) 
	{
		Vector2 textureScale = new Vector2(1,1);
		if (objeto!=null) 
		{
			if (objeto.renderer != null && objeto.renderer.sharedMaterial != null) 
			{
				// An object with a material returns its main texture scale without looking at
				// children, even when that scale is (1,1).
				textureScale = objeto.renderer.sharedMaterial.mainTextureScale;
			}
			else
			{
				foreach (Transform t in objeto.transform)
				{
					textureScale = getFirstTextureScale(t.gameObject);
					// A scale of (1,1) counts as not found, so the loop tries the next child; if
					// every child gives (1,1), that is returned.
					if (!textureScale.Equals(new Vector2(1,1))) break;
				}
			}
		}
		return textureScale;
	}

	public static void aplicarMaterialRecur(Material material, GameObject objeto) 
	{
		if (objeto!=null) 
		{
			if (objeto.renderer != null)
			{
				// Every renderer gets this same instance with no copy, so later edits to it show
				// on all of them.
				objeto.renderer.sharedMaterial = (material);
			}
			foreach (Transform t in objeto.transform) 
			{
				aplicarMaterialRecur(material,t.gameObject);
			}
		}
	}

	
	public static void aplicarColorRecur(Color color, GameObject objeto) 
	{
		if (objeto!=null) 
		{
			// Transparent diffuse renderers keep their color, but their children are still
			// visited.
			if (objeto.renderer != null && objeto.renderer.sharedMaterial != null && objeto.renderer.sharedMaterial.shader.name != TRANSPARENT ) 
			{
				Material material = new Material(objeto.renderer.sharedMaterial);			

				material.color = (color);
				
				objeto.renderer.sharedMaterial = (material);
				
			}
			foreach (Transform t in objeto.transform) 
			{
				aplicarColorRecur(color,t.gameObject);
			}
		}
	}

	public static void aplicarTexturaRecur(Texture2D textura, GameObject objeto) 
	{
		if (objeto!=null) 
		{
			if (objeto.renderer != null && objeto.renderer.sharedMaterial != null && objeto.renderer.sharedMaterial.shader.name != TRANSPARENT )
				{
					Material material = new Material(objeto.renderer.sharedMaterial);
					material.mainTexture = (textura);
					objeto.renderer.sharedMaterial = material;
					
			}
			foreach (Transform t in objeto.transform) 
			{
				aplicarTexturaRecur(textura,t.gameObject);
			}
		}
	}
	
	public static Color getFirstColorRecur(GameObject objeto) 
	{
		Color retorno = Color.white;
		if (objeto.renderer != null && objeto.renderer.sharedMaterial != null && objeto.renderer.sharedMaterial.shader.name != TRANSPARENT )
		{
				retorno =  objeto.renderer.sharedMaterial.color;
			
		}
		else
		{
			foreach (Transform t in objeto.transform) 
			{
				retorno = getFirstColorRecur(t.gameObject);
				// White means not found, so a child whose real color is white is passed over like
				// one without a material.
				if (!retorno.Equals(Color.white)) break;
			}
		}
		return retorno;
	}

	public static Texture2D getFirstTexturaRecur(GameObject objeto) 
	{
		Texture2D retorno = null;
		if (objeto.renderer != null && objeto.renderer.sharedMaterial != null && objeto.renderer.sharedMaterial.shader.name != TRANSPARENT ) 
		{
			// A main texture that is not a Texture2D yields null here, and children are not
			// searched in that case.
			retorno =  (objeto.renderer.sharedMaterial.mainTexture as Texture2D);
			
		}
		else
		{
			foreach (Transform t in objeto.transform) 
			{
				retorno = getFirstTexturaRecur(t.gameObject);
				if (retorno != null) break;
			}
		}
		return retorno;
	}
}
