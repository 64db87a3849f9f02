// Stand-in for Unity's rendering components (no drawing happens): Camera with its projection maths,
// Light, Renderer/MeshRenderer/MeshFilter, Material, Texture/Texture2D, Mesh, Projector, LensFlare, the
// legacy ParticleEmitter, and the enums LightType, CameraClearFlags and RenderingPath. They keep the values
// set on them; Renderer.isVisible is set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2 }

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

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = HalfHeight(local.z);
			float viewportX = (local.x / (halfHeight * aspect) + 1F) * 0.5F;
			float viewportY = (local.y / halfHeight + 1F) * 0.5F;
			return new Vector3(rect.x * Screen.width + viewportX * pixelWidth, rect.y * Screen.height + viewportY * pixelHeight, local.z);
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
		public Color color = Color.white;
		public float range = 10F;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		Material instance;

		// Set by the host: whether some camera sees the renderer.
		public bool isVisible { get; set; }

		// The renderer's own copy of its material, made on first use.
		public Material material {
			get {
				if (instance == null) {
					instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
					sharedMaterial = instance;
				}
				return instance;
			}
			set {
				instance = value;
				sharedMaterial = value;
			}
		}

		public Material[] materials {
			get { return new Material[] { material }; }
			set { material = value.Length > 0 ? value[0] : null; }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;

		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Material : Object {
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		internal Material() {
		}

		public Material(Material source) {
			name = source.name;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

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
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }

		public Vector2 GetTextureScale(string propertyName) {
			Vector2 value;
			return scales.TryGetValue(propertyName, out value) ? value : Vector2.one;
		}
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
		public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }

		public void Apply() {
		}
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Bounds bounds;

		public void RecalculateBounds() {
			if (vertices.Length == 0) {
				bounds = new Bounds();
				return;
			}
			bounds = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 vertex in vertices) bounds.Encapsulate(vertex);
		}

		// Each vertex normal is the normalized sum of the face normals of the triangles that use it.
		public void RecalculateNormals() {
			Vector3[] sums = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3) {
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				Vector3 face = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
				sums[a] += face;
				sums[b] += face;
				sums[c] += face;
			}
			for (int i = 0; i < sums.Length; i++) sums[i] = sums[i].normalized;
			normals = sums;
		}
	}

	public class Projector : Behaviour {
		public Material material;
		public bool orthographic;
		public float orthographicSize = 2F;
	}

	public class LensFlare : Behaviour {
		public float brightness = 1F;
		public Color color = Color.white;
	}

	public struct Particle {
		public Vector3 position;
		public Vector3 velocity;
		public float energy;
		public float startEnergy;
		public float size;
		public Color color;
	}

	// Legacy particles: Emit adds particles at the emitter; nothing moves or ages them.
	public class ParticleEmitter : Component {
		public bool enabled = true;
		public bool emit = true;
		public float minEmission = 10F;
		public float maxEmission = 10F;
		public float minEnergy = 3F;
		public float maxEnergy = 3F;
		public float minSize = 0.1F;
		Particle[] live = new Particle[0];

		public Particle[] particles { get { return live; } set { live = value; } }
		public int particleCount { get { return live.Length; } }

		public void Emit() { Emit(Mathf.RoundToInt(Random.Range(minEmission, maxEmission))); }

		public void Emit(int count) {
			Particle[] grown = new Particle[live.Length + count];
			live.CopyTo(grown, 0);
			for (int i = live.Length; i < grown.Length; i++) {
				float energy = Random.Range(minEnergy, maxEnergy);
				grown[i] = new Particle { position = transform.position, energy = energy, startEnergy = energy, size = minSize, color = Color.white };
			}
			live = grown;
		}

		public void ClearParticles() { live = new Particle[0]; }
	}
}
