using System.Collections;
using System.Drawing;

namespace DeviceConfiguration
{
	/// <summary>
	/// Keeps rendered bitmaps by key. Clear only forgets them, because the bitmap on screen may be
	/// one of them.
	/// </summary>
	public class BitmapCache
	{
		private Hashtable _Bitmaps = new Hashtable();

		public bool Contains(string key)
		{
			return _Bitmaps.Contains(key);
		}

		public Bitmap Get(string key)
		{
			return (Bitmap) _Bitmaps[key];
		}

		public void Add(string key, Bitmap bitmap)
		{
			_Bitmaps[key] = bitmap;
		}

		public void Clear()
		{
			_Bitmaps.Clear();
		}
	}
}
