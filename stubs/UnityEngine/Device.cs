// Stands in for the Unity engine on a phone: the screen texture, the device, URLs and Android's share intent.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Net;
using System.Text;

namespace UnityEngine {
	public enum TextureFormat { RGB24 }

	public struct Rect {
		public Rect(float x, float y, float width, float height) { }
	}

	public class Texture2D : Object {
		int width, height;
		byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		// The stand-in draws no screen, so the pixels stay black.
		public void ReadPixels(Rect source, int destX, int destY) { }
		/// <summary>
		/// Does nothing here, whereas Unity's Apply uploads the pixel changes to the GPU.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG() {
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8; // bits a channel
			header[9] = 2; // RGB
			Chunk(png, "IHDR", header);
			MemoryStream data = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(data, CompressionLevel.Fastest))
				for (int row = 0; row < height; row++) {
					zlib.WriteByte(0); // no filter
					zlib.Write(pixels, row * width * 3, width * 3);
				}
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data) {
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			byte[] number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number);
			png.Write(body);
			BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(body));
			png.Write(number);
		}
	}

	public static class SystemInfo {
		/// <summary>
		/// Gives the host machine's name, whereas Unity gives the phone's model.
		/// </summary>
		public static string deviceModel => Environment.MachineName;
		public static string operatingSystem => Environment.OSVersion.ToString();
	}

	public class WWW {
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}

	// Records the calls that build an Android object up; startActivity prints the intent.
	public class AndroidJavaObject {
		string text;

		public AndroidJavaObject(string className) { text = className; }

		/// <summary>
		/// Returns this same recording object whatever T is, whereas Unity returns the Java
		/// method's result.
		/// </summary>
		public T Call<T>(string methodName, params object[] args) {
			text += " " + methodName + "(" + string.Join(", ", args) + ")";
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args) { Debug.Log(methodName + " " + string.Join(", ", args)); }

		public override string ToString() => text;
	}

	public class AndroidJavaClass : AndroidJavaObject {
		static Dictionary<string, object> statics = new Dictionary<string, object> {
			{ "ACTION_SEND", "android.intent.action.SEND" },
			{ "EXTRA_STREAM", "android.intent.extra.STREAM" },
			{ "EXTRA_TEXT", "android.intent.extra.TEXT" },
			{ "currentActivity", new AndroidJavaObject("activity") },
		};

		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) => (T)statics[fieldName];

		// Uri.parse: the Uri reads as its string.
		public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(args[0].ToString());
	}
}
