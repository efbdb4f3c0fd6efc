// Stand-in for Easy Save 2's ES2Web: uploads, downloads and deletes ES2 files through the game
// server's ES2.php (the stand-in server), by real HTTP through the engine stand-in's WWW.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using UnityEngine;

public class ES2Web
{
	readonly string url;
	byte[] data = new byte[0];

	public string error;
	public string errorCode = "";
	public bool isError { get { return error != null; } }
	public bool isDone;
	public string text { get { return Encoding.UTF8.GetString(data); } }

	public ES2Web(string url) { this.url = url; }

	string With(string mode) { return WWW.MapToServer(url) + (url.Contains("?") ? "&" : "?") + "mode=" + mode; }

	IEnumerator Run(string mode, byte[] body)
	{
		error = WWW.Send(With(mode), body == null ? null : new ByteArrayContent(body), out data);
		if (error != null) errorCode = error.Split(' ')[0];
		isDone = true;
		yield break;
	}

	public IEnumerator Download() { return Run("download", null); }
	public IEnumerator Delete() { return Run("delete", new byte[0]); }
	public IEnumerator Upload<T>(List<T> list) { return Run("upload", ES2.Bytes(list)); }
	public IEnumerator UploadImage(Texture2D tex) { return Run("upload", tex.EncodeToPNG()); }

	/// <summary>Writes what was downloaded as the ES2 file of that name; a failed download has nothing to write.</summary>
	public void SaveToFile(string name) { if (!isError) File.WriteAllBytes(Path.Combine(Application.persistentDataPath, name), data); }
}
