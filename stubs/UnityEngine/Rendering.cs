// Stand-in for Unity 4's cameras, renderers, textures and animation: nothing is drawn (a renderer is
// not rebuilt); what the scripts set is kept so that the host can show it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;
		public RenderTexture targetTexture;

		// The active camera tagged MainCamera.
		public static Camera main
		{
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) {
						return c;
					}
				}
				return null;
			}
		}

		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }

		/// <summary>
		/// Draws nothing in this stub, unlike Unity, where Render draws the camera's view once into
		/// its target.
		/// </summary>
		public void Render()
		{
		}

		/// <summary>
		/// Treats the camera as orthographic and unrotated, using only its position, unlike Unity,
		/// which applies the camera's projection and rotation.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float u = (p.x - rect.x * Screen.width) / pixelWidth * 2f - 1f;
			float v = (p.y - rect.y * Screen.height) / pixelHeight * 2f - 1f;
			return new Vector3(c.x + u * orthographicSize * aspect, c.y + v * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float u = (p.x - c.x) / (orthographicSize * aspect);
			float v = (p.y - c.y) / orthographicSize;
			return new Vector3(rect.x * Screen.width + (u + 1f) / 2f * pixelWidth, rect.y * Screen.height + (v + 1f) / 2f * pixelHeight, p.z - c.z);
		}

		// An orthographic camera looks along +z.
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;

		public Material material
		{
			get { return _material ?? (_material = new Material()); }
			set { _material = value; }
		}

		public Bounds bounds
		{
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public float startWidth, endWidth;
		public Vector3[] points = new Vector3[0];

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetVertexCount(int count)
		{
			System.Array.Resize(ref points, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= points.Length) {
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
				return;
			}
			points[index] = position;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public Vector3 localVelocity;
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Both overloads return true without playing anything in this stub, unlike Unity, which
		/// returns false when there is no clip to play.
		/// </summary>
		public bool Play()
		{
			return true;
		}

		public bool Play(string animation)
		{
			return true;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		// Reads from the active render texture, which must be set.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			if (RenderTexture.active == null) {
				Debug.LogError("ReadPixels was called with no active render texture.");
			}
		}

		public void Apply()
		{
		}
	}
}
