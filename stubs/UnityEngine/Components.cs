// Stand-in for the Unity engine's built-in components and assets: cameras, colliders, the
// navigation agent, renderers, text, textures, animator and audio. Plain data, no rendering.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// <summary>Orthographic, looking down the z axis.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		Vector3 Extent => new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 1);

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position, e = Extent;
			return new Vector3(c.x + (2 * p.x / Screen.width - 1) * e.x, c.y + (2 * p.y / Screen.height - 1) * e.y, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position, e = Extent;
			// Maps by position only, ignoring the camera's rotation and projection mode, unlike
			// Unity, which applies both. A point at the camera's x and y lands at the screen
			// centre; one orthographicSize above it lands at the top edge.
			return new Vector3(((p.x - c.x) / e.x + 1) * Screen.width / 2, ((p.y - c.y) / e.y + 1) * Screen.height / 2, p.z - c.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>A box around its object's position; scale multiplies its size.</summary>
	public class BoxCollider : Collider
	{
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider other)
		{
			if (!(other is BoxCollider box))
				return false;
			Vector3 a = transform.position + center, b = box.transform.position + box.center;
			// Sizes boxes by their own localScale, ignoring parent scale and rotation, and only
			// two BoxColliders can overlap, whereas Unity uses world scale, rotation and every
			// collider shape.
			Vector3 reach = (Scaled + box.Scaled) * 0.5f;
			return Math.Abs(a.x - b.x) < reach.x && Math.Abs(a.y - b.y) < reach.y && Math.Abs(a.z - b.z) < reach.z;
		}

		Vector3 Scaled => new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, size.z * transform.localScale.z);
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Contains(Vector2 p) =>
			Math.Abs(p.x - transform.position.x) <= size.x * transform.localScale.x / 2 && Math.Abs(p.y - transform.position.y) <= size.y * transform.localScale.y / 2;
	}

	/// <summary>Drives straight at its destination at its speed; no navigation mesh.</summary>
	public class NavMeshAgent : MonoBehaviour
	{
		public float speed = 3.5f;
		Vector3 destination;
		bool hasPath;

		public float remainingDistance => hasPath ? (destination - transform.position).magnitude : 0;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		void Update()
		{
			float left = remainingDistance;
			if (left > 0)
				transform.position = transform.position + (destination - transform.position) * (Math.Min(speed * Time.deltaTime, left) / left);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class MeshRenderer : Component
	{
		public Material[] materials = new Material[0];
	}

	public class Material : Object
	{
		readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();
		public Texture mainTexture;
		public void SetTexture(int nameID, Texture value) => textures[nameID] = value;
		public Texture GetTexture(int nameID) => textures.TryGetValue(nameID, out Texture t) ? t : null;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		readonly int width, height;
		readonly Color[] pixels;

		/// <summary>Blank (clear) until painted.</summary>
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>An 8-bit RGBA PNG of the pixels.</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color c = pixels[y * width + x];
						z.Write(new[] { Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a) });
					}
				}
			var header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			header[9] = 6;
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte Byte(float v) => (byte)Math.Round(Math.Clamp(v, 0, 1) * 255);

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			var number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number);
			png.Write(body);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
			}
			BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
			png.Write(number);
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetInteger(string name, int value) => integers[name] = value;
		public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
	}

	public class AudioSource : Behaviour { }

	/// <summary>Placed in viewport space by its object's position, sized by pixelInset.</summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;

		public Rect GetScreenRect() =>
			new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}
}
