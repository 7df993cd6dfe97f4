// Stand-in for UnityEngine's rendering types (Renderer, MeshRenderer, TextMesh, Material, Texture, Light, ReflectionProbe, GL, Graphics): they keep the values set on them and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[] { new Material() };
		public Material sharedMaterial { get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null; set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; } }
		// As in Unity, reading material(s) gives this renderer its own copies first, so changes stay on this renderer.
		public Material material { get => Own()[0]; set => sharedMaterial = value; }
		public Material[] materials { get => (Material[])Own().Clone(); set => sharedMaterials = (Material[])value.Clone(); }
		Material[] Own()
		{
			for (int i = 0; i < sharedMaterials.Length; i++)
				if (sharedMaterials[i] != null && sharedMaterials[i].owner != this) sharedMaterials[i] = new Material(sharedMaterials[i]) { owner = this };
			return sharedMaterials;
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	// Shader properties by name; color and the main texture's offset/scale are "_Color" and "_MainTex".
	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		HashSet<string> keywords = new HashSet<string>();
		internal Renderer owner;
		public Material() { }
		public Material(Material source) { name = source.name; props = new Dictionary<string, object>(source.props); keywords = new HashSet<string>(source.keywords); }
		T Get<T>(string key, T def) => props.TryGetValue(key, out object v) ? (T)v : def;
		/// <summary>
		/// Only names that were set on this material count here, whereas Unity asks the material's
		/// shader, so a shader property never set still gives true there.
		/// </summary>
		public bool HasProperty(string name) => props.ContainsKey(name) || props.ContainsKey(name + "#offset") || props.ContainsKey(name + "#scale");
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Color GetColor(string name) => Get(name, Color.white);
		public void SetColor(string name, Color value) { props[name] = value; }
		public void SetFloat(string name, float value) { props[name] = value; }
		public void SetInt(string name, int value) { props[name] = (float)value; }
		public void SetTexture(string name, Texture value) { props[name] = value; }
		public Vector2 GetTextureOffset(string name) => Get(name + "#offset", Vector2.zero);
		public void SetTextureOffset(string name, Vector2 value) { props[name + "#offset"] = value; }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Vector2 mainTextureScale { get => Get("_MainTex#scale", Vector2.one); set => props["_MainTex#scale"] = value; }
		public void EnableKeyword(string k) { keywords.Add(k); }
		public void DisableKeyword(string k) { keywords.Remove(k); }
		public bool SetPass(int pass) => true;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class RenderTexture : Texture { }

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
		public Texture cookie;
	}

	public class ReflectionProbe : Behaviour
	{
		/// <summary>
		/// Always gives 0, where Unity returns an ID for the render it starts.
		/// </summary>
		public int RenderProbe() => 0;
	}

	// Immediate-mode drawing: draws nothing.
	public static class GL
	{
		public const int QUADS = 7;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void MultiTexCoord2(int unit, float x, float y) { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public static class Graphics
	{
		public static void SetRenderTarget(RenderTexture rt) { }
	}
}
