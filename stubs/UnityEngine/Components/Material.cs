// Stand-in for Unity's Material, Shader, Texture and Texture2D: named colour and texture properties kept as set.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();

		// One shader object per name, as Unity answers.
		public static Shader Find(string name)
		{
			Shader shader;
			// Any name, even one no shader has, gives a shader here, made when first asked for;
			// Unity's Shader.Find gives null for a name it cannot find.
			if (!byName.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				byName[name] = shader;
			}
			return shader;
		}
	}

	public class Texture : Object
	{
		internal int widthValue, heightValue;

		public virtual int width { get { return widthValue; } }

		public virtual int height { get { return heightValue; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			widthValue = width;
			heightValue = height;
		}
	}

	public class Material : Object
	{
		Shader shaderValue;
		// The renderer whose material getter made this copy.
		internal Renderer owner;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		// A new material starts with the usual shaders' defaults: a white _Color.
		public Material(Shader shader)
		{
			shaderValue = shader;
			colors["_Color"] = Color.white;
		}

		public Material(Material source)
		{
			shaderValue = source.shaderValue;
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Shader shader { get { return shaderValue; } set { shaderValue = value; } }

		public Color GetColor(string name)
		{
			Color c;
			return colors.TryGetValue(name, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}

		public void SetColor(string name, Color value) { colors[name] = value; }

		public void SetTexture(string name, Texture value) { textures[name] = value; }

		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }

		public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }
	}
}
