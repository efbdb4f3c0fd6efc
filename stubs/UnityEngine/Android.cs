// Stand-in for Unity's Java bridge (AndroidJavaClass/AndroidJavaObject) as far as the picture
// gallery reaches Android: the UnityPlayer's current activity, the MediaStore image URIs and a
// cursor over the device's pictures (the folder of the ImagePickerPlugin stand-in). A picture is
// its own thumbnail; "image_id" is its number.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal string kind;
		internal List<string[]> rows;
		internal string[] columns;
		int position = -1;

		internal AndroidJavaObject() { }
		public AndroidJavaObject(string className, params object[] args) { kind = className; }

		public T GetStatic<T>(string field)
		{
			if (field == "currentActivity") return (T)(object)new AndroidJavaObject { kind = "activity" };
			if (field == "EXTERNAL_CONTENT_URI" || field == "INTERNAL_CONTENT_URI") return (T)(object)new AndroidJavaObject { kind = field };
			throw new Exception("java.lang.NoSuchFieldError: " + field);
		}

		public T Call<T>(string method, params object[] args)
		{
			switch (method) {
			case "managedQuery": return (T)(object)Query(args[0] as AndroidJavaObject, args[1] as string[]);
			case "moveToFirst": position = 0; return (T)(object)(rows.Count > 0);
			case "moveToNext": position++; return (T)(object)(position < rows.Count);
			case "getColumnIndex": return (T)(object)Array.IndexOf(columns, (string)args[0]);
			case "getString": return (T)(object)rows[position][(int)args[0]];
			case "getColumnNames": return (T)(object)columns;
			case "getColumnName": return (T)(object)columns[(int)args[0]];
			}
			throw new Exception("java.lang.NoSuchMethodError: " + method);
		}

		static AndroidJavaObject Query(AndroidJavaObject uri, string[] projection)
		{
			string[] files = uri != null && uri.kind == "EXTERNAL_CONTENT_URI" ? global::DevicePictures.Files() : new string[0];
			string[] columns = projection ?? new[] { "_data", "image_id" };
			List<string[]> rows = files.Select((f, i) => columns.Select(c => c == "_data" ? f : c == "image_id" || c == "_id" ? (i + 1).ToString() : null).ToArray()).ToList();
			return new AndroidJavaObject { kind = "cursor", rows = rows, columns = columns };
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
