// Stand-in for Unity's rendering components (no drawing happens): Camera with its projection maths,
// Light, Renderer/MeshRenderer/MeshFilter, Material, Texture/Texture2D, Mesh, Projector, LensFlare, the
// legacy ParticleEmitter, and the enums LightType, CameraClearFlags and RenderingPath. They keep the values
// set on them; Renderer.isVisible is set by the host.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Only two of Unity's light types exist in this stub; Unity's LightType also has Spot (0) and
	/// others.
	/// </summary>
	public enum LightType { Directional = 1, Point = 2 }

	public enum CameraClearFlags { Skybox = 1 }

	public enum RenderingPath { UsePlayerSettings = -1 }

	public class Camera : Behaviour {
		public float fieldOfView = 60F;
		public float nearClipPlane = 0.3F;
		public float farClipPlane = 1000F;
		public float depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.192157F, 0.3019608F, 0.4745098F, 0.01960784F);
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
		public float[] layerCullDistances = new float[32];
		public bool layerCullSpherical;
		public bool orthographic;
		public float orthographicSize = 5F;
		public Rect rect = new Rect(0F, 0F, 1F, 1F);

		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (Camera camera in allCameras)
					if (camera.gameObject.tag == "MainCamera") return camera;
				return null;
			}
		}

		public static Camera[] allCameras {
			get {
				List<Camera> cameras = new List<Camera>();
				foreach (Camera camera in (Camera[])FindObjectsOfType(typeof(Camera)))
					if (camera.enabled) cameras.Add(camera);
				return cameras.ToArray();
			}
		}

		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }

		// Half the view's height at distance 1 (perspective) or in world units (orthographic).
		float HalfHeight(float distance) {
			if (orthographic) return orthographicSize;
			return Mathf.Tan(fieldOfView * 0.5F * Mathf.Deg2Rad) * distance;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float viewportX = (position.x - rect.x * Screen.width) / pixelWidth;
			float viewportY = (position.y - rect.y * Screen.height) / pixelHeight;
			return ViewportToWorldPoint(new Vector3(viewportX, viewportY, position.z));
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			float halfHeight = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x * 2F - 1F) * halfHeight * aspect, (position.y * 2F - 1F) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Light : Behaviour {
		public float intensity = 1F;
		public LightType type = LightType.Point;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material instance;

		// Set by the host: whether some camera sees the renderer.
		public bool isVisible { get; set; }

		// The renderer's material, made on first use.
		public Material material {
			get {
				// This stub makes a blank Material. Unity's material instead copies the renderer's
				// shared material the first time it is read.
				if (instance == null) instance = new Material();
				return instance;
			}
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class MeshFilter : Component {
		public Mesh mesh { get; set; }
	}

	public class Material : Object {
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		internal Material() {
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float value; floats.TryGetValue(propertyName, out value); return value; }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

		public Color GetColor(string propertyName) {
			Color value;
			return colors.TryGetValue(propertyName, out value) ? value : Color.white;
		}

		public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
		public Texture GetTexture(string propertyName) { Texture value; textures.TryGetValue(propertyName, out value); return value; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 value; offsets.TryGetValue(propertyName, out value); return value; }
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		readonly Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		// Coordinates outside the texture wrap around (Unity's default Repeat wrap mode).
		int Index(int x, int y) {
			x = (x % width + width) % width;
			y = (y % height + height) % height;
			return y * width + x;
		}

		public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = color; }

		/// <summary>
		/// Apply does nothing in this stub; in Unity it uploads the pixels set so far to the GPU.
		/// </summary>
		public void Apply() {
		}
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Bounds bounds;
	}

	public class Projector : Behaviour {
		public Material material;
	}

	public class LensFlare : Behaviour {
		public float brightness = 1F;
	}

	public struct Particle {
	}

	// Legacy particles: the emitter holds the particles set on it; nothing moves or ages them.
	public class ParticleEmitter : Component {
		public bool enabled = true;
		public bool emit = true;
		Particle[] live = new Particle[0];

		public Particle[] particles { get { return live; } set { live = value; } }
	}
}
