// Stand-in for Unity's rendering types: nothing is drawn; cameras, renderers, materials and art only hold their values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Sprite : Object { }
	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
	}

	public class Renderer : Component
	{
		Material own;
		bool isEnabled = true;
		public Material sharedMaterial;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Material material
		{
			get
			{
				if (own == null && sharedMaterial != null) own = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
				return own;
			}
			set { own = value; sharedMaterial = value; }
		}
		internal override void Reset() { base.Reset(); own = null; }
	}
	public class MeshRenderer : Renderer { }
	public class MeshFilter : Component { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
		public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
	}
}
