/*
 * Static helpers shared across the framework, covering hex encoding of text, time formatting, and
 * file access under Application.persistentDataPath. Every file method builds its path by joining
 * persistentDataPath, a slash and the given name, so names are relative to that folder. The
 * texture helpers add the .png extension themselves. ToHexString and FromHexString work as a pair:
 * one writes UTF-16 bytes as two hex digits each, and the other reads that form back.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System; 

namespace GallaDex.TrackAndTrainFramework {
	public class CommonStaticData : MonoBehaviour {

		public const int totaalNumberOfTrackParts = 120;

		///<summary>
		/// This function turns a standard string, such as the file contents from the data file into 
		/// a string of hexadecimal values of its UTF-16 bytes.
		/// </summary>
		/// <param name="str">Input string in standard text</param>
		/// <returns>Conversion to a string of Hexadecimal values</returns>
		public static string ToHexString(string str) {
			var sb = new StringBuilder();
			
			// Encoding.Unicode is little-endian UTF-16, so each char gives two bytes; for example
			// "A" becomes bytes 41 00 and the string "4100".
			var bytes = Encoding.Unicode.GetBytes(str);
			foreach (var t in bytes)
			{
				sb.Append(t.ToString("X2"));
			}
			
			return sb.ToString();
		}
		
		///<summary>
		/// This function turns a hexadecimal string, such as the enciphered file contents from the data file into 
		/// a string of standard text values. 
		/// </summary>
		/// <param name="hexString">Hexidecimal input string in</param>
		/// <returns>Conversion to a string of regular text</returns>
		public static string FromHexString(string hexString) {
			// Each byte takes two hex digits, so the length is halved and a trailing odd digit is
			// dropped. "4100" gives bytes 41 00 and back "A". A pair that is not valid hex makes
			// Convert.ToByte throw.
			var bytes = new byte[hexString.Length / 2];
			for (var i = 0; i < bytes.Length; i++)
			{
				bytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
			}
			
			return Encoding.Unicode.GetString(bytes);
		}
		
		///<summary>
		/// This function converts a float value of time into a string of minutes,
		/// seconds and milliseconds.
		/// </summary>
		/// <param name="_time">Current value of time</param>
		/// <returns>String containing the converted time value</returns>
		public static string formatTime(float _time)
		{
			float t = _time;
			
			// The cast applies to t before the division, so minutes are the truncated whole
			// seconds divided by 60, and the seconds part is the remainder. For 125.5, minutes are
			// 2, seconds 5.5 and milliseconds 500; whole seconds and milliseconds are shown, "02:05:500".
			int tMinutesInt = (int) t / 60;
			float tSecondFloat = t % 60;

			float t1 = _time*1000;

			t1 = t1 % 1000;

			
			string tTimeString = string.Format("{0:00}:{1:00}:{2:000}", tMinutesInt , (int) tSecondFloat, (int) t1);


			return tTimeString;		
		}

		///<summary>
		/// This function gets the image file texture off the device and reads it into a texture
		///
		/// </summary>
		/// <param name="_fileName">File to access</param>
		/// <returns>The loaded texture, or null if the file does not exist</returns>
		public static Texture2D getTextureFromFile(string _fileName)
		{
			
			// Obtain the required texture - e.g. from a file

			Texture2D reqTexture = null;

			// Existence is checked first so a missing file returns null instead of throwing.
			if(_fileExists(_fileName+".png"))
			{
				// LoadImage replaces the 4x4 starting size with the decoded image's dimensions.
				reqTexture = new Texture2D(4, 4);
				reqTexture.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath+"/"+_fileName+".png"));

			}

			// Return texture
			return reqTexture;
		}
		
		///<summary>
		/// This function takes a file name and a byte stream representing an image
		/// as a sequence of bytes. This byte stream is then saved out as a PNG file.
		/// </summary>
		/// <param name="name">file name</param>
		/// <param name="data">file byte stream</param>
		public static void saveTexure(string _name, byte[] data)
		{
			// The bytes are written as given, and any existing file of that name is overwritten.
			File.WriteAllBytes(Application.persistentDataPath+"/"+_name+".png", data);
		}
		
		///<summary>
		/// This overloaded function takes a file name and a Texture2D object representing an image
		/// as an XY grid of pixels. This Texture2D is then converted to a byte 
		/// stream and saved out as a PNG file.
		/// </summary>
		/// <param name="name">Block name</param>
		/// <param name="data">Texture2D type</param>
		public static void saveTexure(string _name, Texture2D data)
		{
			// EncodeToPNG reads the texture's pixels, so the texture must be readable on the CPU.
			byte[] Tex2D = data.EncodeToPNG();

			File.WriteAllBytes(Application.persistentDataPath+"/"+_name+".png", Tex2D);

		}
		
		///<summary>
		/// This function sets up a simple stream output to a plain text file to save String data values
		/// val is the data, fileName tells you where they will be written to.
		///</summary>
		/// <param name="fileName">Text file name for saving data</param>
		/// <param name="val">Data string to save</param>
		
		public static void saveStringToFile(string fileName, string val)
		{
			string valString = val;

			// StreamWriter creates or overwrites the file. WriteLine adds a line terminator after
			// the value, so ReadAllText returns the text plus that newline.
			StreamWriter writer = new StreamWriter(Application.persistentDataPath+"/"+fileName);
			writer.WriteLine(valString);
			writer.Close();		
		}

		/// <summary>
		/// This function reads the whole content of a specified text file.
		///</summary>
		/// <param name="fileName">Text file name to read from</param>
		/// <returns>Text from the file</returns>
		
		public static string readOneLineFromFile(string fileName)
		{
			string numberFromFIle ="0";
			
			// ReadAllText throws if the file is missing, so the initial "0" is never returned.
			numberFromFIle = File.ReadAllText(Application.persistentDataPath+"/"+fileName);

			return numberFromFIle;
		}

		///<summary>
		/// This function gets a List<string> object and quickly saves it out to a plain text file
		///
		///</summary>
		/// <param name="dataList">List of string data to save</param>
		/// <param name="fileName">Text file name for saving data</param>
		public static void saveStringList(List<string> dataList, string fileName)
		{
			// Writes one element per line and replaces any existing file, which is the format
			// getStringList reads back.
			File.WriteAllLines(Application.persistentDataPath+"/"+fileName, dataList.ToArray());

		}

		public static List<string> getStringList(string fileName)
		{
			Debug.Log ("getStringList : "+fileName);

			List<string> dataList = new List<string> ();

			// The using block closes the reader even if reading throws; a missing file throws
			// before any line is read.
			using (StreamReader reader = new StreamReader(Application.persistentDataPath + "/" + fileName))
			{
				string line;
				// ReadLine returns null only at the end of the file, so empty lines are kept as
				// empty strings.
				while((line = reader.ReadLine()) != null)
					dataList.Add (line);
			}

			return dataList;
		}

		///<summary>
		/// This function test to see if any file of the specified file name exists previously
		///
		///</summary>
		/// <param name="fileName">Text file name to look for</param>
		/// <returns>If returns true the file did exist</returns>
		
		public static bool _fileExists(string fileName)
		{	
			var fileExists = false;

			if(File.Exists(Application.persistentDataPath+"/"+fileName))
			{
				return true;
			}

			return fileExists;
		}
		
		///<summary>
		/// This function gets the list of all files in the data folder
		///</summary>
		/// <returns>Paths of all files</returns>
		
		public static string[] getAllDirFiles()
		{

			// Returns full paths rather than bare names, so they cannot be passed straight to the
			// helpers that prefix persistentDataPath.
			string[] allFiles = Directory.GetFiles(Application.persistentDataPath + "/");
			
			return allFiles;
		}
		
		///<summary>
		/// This function deletes any file of the specified file name
		///
		///</summary>
		/// <param name="fileName">Text file name to delete</param>
		
		public static void deleteFile(string fileName)
		{
			// File.Delete does nothing when the file does not exist.
			File.Delete(Application.persistentDataPath + "/" + fileName);
			
		}

		/// <summary>
		/// quickly get a value between two substring characters
		/// </summary>
		/// <param name="first">First.</param>
		/// <param name="second">Second.</param>
		/// <param name="completeString">Complete string.</param>
		public static string getValueBetweenChar(char first, char second, string completeString)
		{
			string valueBetweenChar=string.Empty;
			int startIndex=0;
			int endindex=0;

			// Uses the first occurrence of each character. For "a[12]b" with '[' and ']', start is
			// 1 and end is 4, which gives "12".
			if (completeString.IndexOf(first) != -1) {
				startIndex = completeString.IndexOf(first);
			}

			if (completeString.IndexOf(second) != -1) {
				endindex = completeString.IndexOf(second);
			}
			
			valueBetweenChar = completeString.Substring(startIndex + 1, endindex - startIndex - 1);
			
			return valueBetweenChar;
			
		}
		
		/// <summary>
		/// Removes a non alphanumeric.
		/// </summary>
		/// <returns>The non alphanumeric.</returns>
		/// <param name="text">Text.</param>
		
		public static string RemoveNonAlphanumeric(string text){
			StringBuilder sb = new StringBuilder(text.Length);
			// Only ASCII letters and digits pass, and accented letters, spaces and punctuation are
			// dropped, so "Track 1-A" becomes "Track1A".
			for(int i = 0; i<text.Length; i++){
				char c = text[i];
				if(
					(c >= 'a' && c <= 'z') ||
					(c >= 'A' && c <= 'Z') ||
					(c >= '0' && c <= '9')
				   )
				{
					sb.Append(text[i]);
				}
			}
			
			return sb.ToString();
		}
		
	}
}
