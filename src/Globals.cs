/*
 * Provides program-wide helpers: the device configuration data set and string resources, a cache
 * of loaded images, path resolution relative to the executable, error message boxes, and INI
 * setting lookup. It also declares native calls for path compaction and HTML Help. The static
 * constructor reads the configuration before any other member of the class is used. For both the
 * configuration and bitmaps, a file next to the entry assembly takes precedence over the resource
 * embedded in the assembly.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace DeviceConfiguration
{
	public abstract class Globals
	{
		#region DLL Import
		/// <summary>
		/// Native shlwapi call that shortens szPath to fit cchMax characters and writes the result
		/// into pszOut.
		/// </summary>
		[DllImport("shlwapi.dll", CharSet=CharSet.Auto)]
		public static extern bool PathCompactPathEx(
			[Out]StringBuilder pszOut,   //address of buffer that receives converted path
			string szPath,				// address of path to convert
			int cchMax,					// size of buffer
			int dwFlags                  // must be 0
			);

		/// <summary>
		/// Native call that reads one value from an INI file section, used by GetIniSetting.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint="GetPrivateProfileString")]
		private static extern int GetPrivateProfileString(
			string lpAppName,
			string lpKeyName,
			string lpDefault,
			StringBuilder lpReturnedString,
			int nSize,
			string lpFileName
			);
		#endregion
		
		#region Help

		[DllImport("hhctrl.ocx", EntryPoint="HtmlHelp")]
		public static extern bool HtmlHelp(
			IntPtr hWndMain,	// window handle
			string lpszHelp,// compiled help file name
			int uCommand,	// flags for HTML help API call
			int dwData		// context or pointer to data
			);

		public const int HH_DISPLAY_TOC = 0x0001;
		#endregion

		#region Resources

		private static DeviceConfigDS _DeviceConfiguration;
		private static ResourceManager _ResourceManager;

		/// <summary>
		/// Runs LoadConfig first and then creates _BitmapCache, so the image cache does not exist
		/// while the configuration is being read.
		/// </summary>
		static Globals()
		{
			LoadConfig();
			_BitmapCache = new Hashtable();
		}

		public static DeviceConfigDS DeviceConfiguration
		{
			get { return _DeviceConfiguration; }
		}

		/// <summary>
		/// Reads the XML with IgnoreSchema, so any inline schema is skipped and the data is loaded
		/// into the data set's own tables.
		/// </summary>
		private static void LoadConfig()
		{
			Trace.Function();
			_DeviceConfiguration = new DeviceConfigDS();
			string path = MakePath("DeviceConfiguration.config");
			if (File.Exists(path))
			{
				_DeviceConfiguration.ReadXml(path, XmlReadMode.IgnoreSchema);
			}
			else
			{
				Stream stream = Assembly.GetAssembly(typeof(Globals)).GetManifestResourceStream("DeviceConfiguration.Resource.DeviceConfiguration.config");
				_DeviceConfiguration.ReadXml(stream, XmlReadMode.IgnoreSchema);
				stream.Close();
			}
		}

		/// <summary>
		/// Created on first access and reused after that.
		/// </summary>
		public static ResourceManager ResourceManager
		{
			get
			{
				if (_ResourceManager == null)
				{
					_ResourceManager = new ResourceManager("DeviceConfiguration.Resource.Strings", Assembly.GetAssembly(typeof(Globals)));
				}
				return _ResourceManager;
			}
		}

		/// <summary>
		/// Looks up a format string and fills it with args. A missing resource returns an empty
		/// string rather than null, and args are then ignored.
		/// </summary>
		public static string GetString(string resourceName, params object[] args)
		{
			string format = ResourceManager.GetString(resourceName);
			if (format == null)
				{ format = string.Empty; }
			else
				{ format = string.Format(format, args); }
			return format;
		}
		#endregion

		#region Bitmaps

		private static Hashtable _BitmapCache;
		/// <summary>
		/// Caches by the path string exactly as passed, so every caller asking for the same name
		/// gets the same Bitmap instance and should not dispose it.
		/// </summary>
		public static Bitmap LoadBitmap(string path)
		{
			Trace.Function();
			Bitmap bitmap = null;

			if (_BitmapCache.Contains(path))
			{
				bitmap = (Bitmap) _BitmapCache[path];
			}
			else
			{
				string bitmapPath = MakePath(path);
				if (File.Exists(bitmapPath))
				{
					bitmap = new Bitmap(bitmapPath);
				}
				else
				{
					Stream bitmapStream = Assembly.GetAssembly(typeof(Globals)).GetManifestResourceStream("DeviceConfiguration.Resource." + path);
					bitmap = new Bitmap(bitmapStream);
				}
				_BitmapCache.Add(path, bitmap);
			}

			return bitmap;
		}
		#endregion

		#region Miscellaneous
		/// <summary>
		/// Rooted paths are returned unchanged, and relative ones are resolved against the entry
		/// assembly's folder rather than the current directory.
		/// </summary>
		public static string MakePath(string path)
		{
      Trace.Function();
			if (Path.IsPathRooted(path))
			{
				return path;
			}

			string directory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
			return Path.Combine(directory, path);
		}

		public static void DumpDataTable(DataTable tab)
		{
			Trace.Function();
			DataRowCollection rows = tab.Rows;
			foreach (DataRow row in rows)
			{
				DataColumnCollection cols = tab.Columns;
				foreach (DataColumn col in cols)
				{
				}
			}
		}

		public static string MessageBoxCaption
		{
			get { return GetString("MESSAGEBOX_CAPTION"); }
		}

		public static void ShowErrorMessage(Exception e)
		{
			ShowErrorMessage(e, null);
		}

		/// <summary>
		/// I/O failures use a separate message resource, and both formats receive the exception
		/// message and Trace.FileName. A non-empty additionalMessage is placed first, separated by
		/// a blank line.
		/// </summary>
		public static void ShowErrorMessage(Exception e, string additionalMessage)
		{
			string message;
			
			if (e is IOException)
			{
				message = GetString("ERROR_EXCEPTION_MESSAGE",
										e.Message,
										Trace.FileName);
			}
			else
			{
				message = GetString("ERROR_GENERAL",
										e.Message,
										Trace.FileName);
			}
			
			if (additionalMessage != null && additionalMessage.Length > 0)
			{
				message = string.Format("{0}\n\n{1}", additionalMessage, message);
			}

			MessageBox.Show(message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		#endregion

		#region INI Settings

		/// <summary>
		/// Reads keyName from section DeviceConfiguration.exe of DeviceConfiguration.ini beside the
		/// executable. The 100-character buffer caps the result at 99 characters.
		/// </summary>
		public static string GetIniSetting(string keyName, string defaultValue)
		{
			StringBuilder buffer = new StringBuilder(100, 100);
			GetPrivateProfileString("DeviceConfiguration.exe", keyName, defaultValue, buffer, 100, MakePath("DeviceConfiguration.ini"));
			return buffer.ToString();
		}

		/// <summary>
		/// Compares case-insensitively after trimming: 0, no or false give false, and 1, yes or
		/// true give true. Anything else, including a missing key, returns defaultValue.
		/// </summary>
		public static bool GetIniSetting(string keyName, bool defaultValue)
		{
			string value = GetIniSetting(keyName, string.Empty).Trim();
			if (string.Compare(value, "0", true) == 0 ||
				string.Compare(value, "no", true) == 0 ||
				string.Compare(value, "false", true) == 0)
			{
				return false;
			}
			else if (string.Compare(value, "1", true) == 0 ||
				string.Compare(value, "yes", true) == 0 ||
				string.Compare(value, "true", true) == 0)
			{
				return true;
			}
			return defaultValue;
		}
		#endregion
	}
}
