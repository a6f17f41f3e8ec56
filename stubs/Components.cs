// Stand-in for the Unity engine: renderers, materials, textures and sprites (nothing is drawn), 2D colliders
// with Physics2D.OverlapPoint, Animator (states remembered, no animation), the orthographic Camera,
// JsonUtility and ColorUtility.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Vector2 size = Vector2.one;
	}

	public static class Gizmos
	{
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public sealed class Texture2D : Texture
	{
		internal byte[] png;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Keeps the PNG bytes; width and height come from the IHDR chunk of the header.
		public bool LoadImage(byte[] data)
		{
			// Only PNG data is accepted here, and its pixels are never decoded; Unity's LoadImage
			// also reads JPG.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			png = data;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}

		/// <summary>
		/// Gives back the bytes last loaded, or null if none were, while Unity encodes the
		/// texture's current pixels.
		/// </summary>
		public byte[] EncodeToPNG() { return png; }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// <summary>
		/// The pivot is ignored, while Unity keeps it in the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class AudioClip : Object { }
	public class TextAsset : Object { }

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		// Inside the shape, its edge left out, so a shape shrunk to nothing holds no point.
		internal virtual bool Contains(Vector2 point) { return false; }
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override bool Contains(Vector2 point)
		{
			Vector3 s = transform.lossyScale;
			Vector2 centre = transform.TransformPoint(offset);
			return (point - centre).magnitude < radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override bool Contains(Vector2 point)
		{
			Vector3 s = transform.lossyScale;
			Vector2 centre = transform.TransformPoint(offset);
			// The box stays axis-aligned whatever the transform's rotation, while Unity's box
			// turns with it.
			return Math.Abs(point.x - centre.x) < Math.Abs(size.x * s.x) / 2 && Math.Abs(point.y - centre.y) < Math.Abs(size.y * s.y) / 2;
		}
	}

	public static class Physics2D
	{
		// Of several colliders under the point, the one nearest the camera (lowest z) answers.
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			return Object.FindObjectsOfType<Collider2D>()
				.Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.Contains(point))
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
		}
	}

	public sealed class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string state { get; private set; }

		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer) { state = stateName; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);

		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		/// <summary>
		/// The camera's rotation is ignored here, unlike Unity.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - Screen.width / 2f) * UnitsPerPixel, p.y + (position.y - Screen.height / 2f) * UnitsPerPixel, p.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3((position.x - p.x) / UnitsPerPixel + Screen.width / 2f, (position.y - p.y) / UnitsPerPixel + Screen.height / 2f, position.z - p.z);
		}
	}

	public static class JsonUtility
	{
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	public static class ColorUtility
	{
		// Reads #RGB, #RRGGBB and #RRGGBBAA.
		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			// Unlike Unity, #RGBA and colour names such as "red" are rejected.
			color = Color.white;
			if (string.IsNullOrEmpty(htmlString) || htmlString[0] != '#') return false;
			string hex = htmlString.Substring(1);
			if (hex.Length == 3) hex = string.Concat(hex.Select(c => new string(c, 2)));
			if (hex.Length == 6) hex += "FF";
			if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, null, out uint v)) return false;
			color = new Color((v >> 24 & 255) / 255f, (v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);
			return true;
		}
	}
}
