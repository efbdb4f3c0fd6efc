// Stand-in for Easy Save 2: one file per name in the data folder (Application.persistentDataPath).
// A file holds a string, a list of strings or a texture, in the bytes ES2Web uploads and downloads;
// a name ending in .png saved with SaveImage is a plain PNG file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Saves only a string, a Texture2D or a list, each as its own file in the data folder behind a
/// short header; any other type throws here, where Easy Save 2 itself saves many more types, such
/// as numbers and vectors.
/// </summary>
public static class ES2
{
	const string Magic = "ES2B";
	enum Kind : byte { Text = 1, TextList = 2, Image = 3 }

	static string PathOf(string name) { return Path.Combine(Application.persistentDataPath, name); }

	public static bool Exists(string name) { return File.Exists(PathOf(name)); }
	public static void Delete(string name) { if (Exists(name)) File.Delete(PathOf(name)); }

	public static void Save<T>(T data, string name)
	{
		if (data is string) Write(name, Kind.Text, w => w.Write((string)(object)data));
		else if (data is Texture2D) Write(name, Kind.Image, w => { byte[] png = ((Texture2D)(object)data).EncodeToPNG(); w.Write(png.Length); w.Write(png); });
		else throw new NotSupportedException("ES2 stand-in: cannot save " + typeof(T).Name);
	}

	public static void Save<T>(List<T> data, string name)
	{
		Write(name, Kind.TextList, w => {
			w.Write(data.Count);
			foreach (T item in data) w.Write(Convert.ToString(item) ?? "");
		});
	}

	public static T Load<T>(string name)
	{
		// Only a saved string can be loaded here; Easy Save 2 loads whatever type was saved.
		using (BinaryReader r = Open(name, Kind.Text)) return (T)(object)r.ReadString();
	}

	public static List<T> LoadList<T>(string name)
	{
		using (BinaryReader r = Open(name, Kind.TextList)) {
			int n = r.ReadInt32();
			List<T> list = new List<T>(n);
			for (int i = 0; i < n; i++) list.Add((T)Convert.ChangeType(r.ReadString(), typeof(T)));
			return list;
		}
	}

	public static void SaveImage(Texture2D tex, string name) { File.WriteAllBytes(PathOf(name), tex.EncodeToPNG()); }

	public static Texture2D LoadImage(string name)
	{
		byte[] bytes = File.ReadAllBytes(PathOf(name));
		if (IsES2(bytes, Kind.Image)) {
			using (BinaryReader r = Open(name, Kind.Image)) bytes = r.ReadBytes(r.ReadInt32());
		}
		Texture2D tex = new Texture2D(2, 2);
		if (!tex.LoadImage(bytes)) throw new IOException("ES2 stand-in: " + name + " is not an image");
		tex.name = name;
		return tex;
	}

	internal static byte[] Bytes<T>(List<T> data)
	{
		string tmp = Path.GetTempFileName();
		try {
			Write(tmp, Kind.TextList, w => { w.Write(data.Count); foreach (T item in data) w.Write(Convert.ToString(item) ?? ""); }, true);
			return File.ReadAllBytes(tmp);
		} finally { File.Delete(tmp); }
	}

	static bool IsES2(byte[] b, Kind k) { return b.Length > 4 && Encoding.ASCII.GetString(b, 0, 4) == Magic && b[4] == (byte)k; }

	static void Write(string name, Kind kind, Action<BinaryWriter> body, bool fullPath = false)
	{
		using (BinaryWriter w = new BinaryWriter(File.Create(fullPath ? name : PathOf(name)), Encoding.UTF8)) {
			w.Write(Encoding.ASCII.GetBytes(Magic));
			w.Write((byte)kind);
			body(w);
		}
	}

	static BinaryReader Open(string name, Kind kind)
	{
		if (!Exists(name)) throw new FileNotFoundException("ES2 stand-in: no file " + name);
		BinaryReader r = new BinaryReader(File.OpenRead(PathOf(name)), Encoding.UTF8);
		if (Encoding.ASCII.GetString(r.ReadBytes(4)) != Magic || r.ReadByte() != (byte)kind) {
			r.Dispose();
			throw new IOException("ES2 stand-in: " + name + " does not hold a " + kind);
		}
		return r;
	}
}
