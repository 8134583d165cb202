/*
 * Shows a device picture scaled into the control, overlays button images tinted according to each
 * button's bit flags, and reports which button was clicked. SetDevice builds one ButtonInfo per
 * button row and calls ResizeBitmaps, which loads and scales the device and button images and then
 * calls DrawBitmaps; OnResize repeats that scaling. SelectButton, DeselectButton and
 * ResetAllButtons change the flags and call DrawBitmaps. DrawBitmaps composes a client-sized
 * bitmap keyed by a string of the flags, reuses _Cache entries for known keys, and invalidates so
 * that OnPaint copies it to the screen. On mouse-up the control hit-tests the scaled button images
 * and raises ButtonClick with the button's list position.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;

namespace DeviceConfiguration
{
	public class DevicePictureControl : Control
	{
		#region Public Interface

		#region Construction

		public DevicePictureControl()
		{
			Trace.Function();
			InitImageAttributesList();
			// Names the composite currently shown; DisposeBitmaps resets it together with _Cache.
			_CompositeBitmapKey = string.Empty;
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Builds the two overlay styles, where index i is used for buttons whose ColorIndex has
		/// bit i set. Both styles make pure white pixels transparent through the color key.
		/// </summary>
		private void InitImageAttributesList()
		{
			Trace.Function();
			_ImageAttributesList = new ImageAttributes[2];

			// index 0
			ImageAttributes imageAttr = new ImageAttributes();
			imageAttr.SetColorKey(Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255), ColorAdjustType.Bitmap);
			// Only the green output column is non-zero, so green becomes 0.213 R + 0.715 G + 0.072
			// B, red and blue become 0, and alpha is scaled to 0.3.
			ColorMatrix matrix = new ColorMatrix(new float[][] {
				new float [] {0, 0.213f, 0, 0, 0},
				new float [] {0, 0.715f, 0, 0, 0},
				new float [] {0, 0.072f, 0, 0, 0},
				new float [] {0, 0, 0, 0.3f, 0},
				new float [] {0, 0, 0, 0, 1}});
			imageAttr.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
			_ImageAttributesList[0] = imageAttr;

			// index 1
			imageAttr = new ImageAttributes();
			imageAttr.SetColorKey(Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255), ColorAdjustType.Bitmap);
			// Red becomes 0.213 R + 0.715 G + 0.072 B, green becomes 0.181 R + 0.608 G + 0.061 B,
			// blue becomes 0, and alpha is scaled to 0.6. For example, a mid grey of 0.5 gives red
			// 0.5, green 0.425 and alpha 0.6 times the input alpha.
			matrix = new ColorMatrix(new float[][] {
				new float [] {0.213f, 0.181f, 0, 0, 0},
				new float [] {0.715f, 0.608f, 0, 0, 0},
				new float [] {0.072f, 0.061f, 0, 0, 0},
				new float [] {0, 0, 0, 0.6f, 0},
				new float [] {0, 0, 0, 0, 1}});
			imageAttr.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
			_ImageAttributesList[1] = imageAttr;
		}

		#endregion

		#region Set For Device

		/// <summary>
		/// Replaces the shown device. Bitmaps for the old device are disposed first, and a null
		/// device leaves the control empty so the background is repainted. Each new ButtonInfo
		/// starts with no flags and no bitmap until ResizeBitmaps fills it.
		/// </summary>
		public void SetDevice(DeviceConfigDS.DeviceRow device)
		{
			Trace.Function();
			if (_CurrentDevice != null)
			{
				DisposeBitmaps();
				_CurrentDevice = null;
				_ButtonInfoList = null;
				_CompositeBitmap = null;
				Invalidate();
			}

			if (device != null)
			{
				_CurrentDevice = device;
				DeviceConfigDS.DeviceButtonRow[] rows = _CurrentDevice.GetDeviceButtonRows();
				_ButtonInfoList = new ButtonInfo[rows.Length];
				for (int i = 0; i < rows.Length; i++)
				{
					ButtonInfo info = new ButtonInfo();
					info.ButtonRow = rows[i];
					_ButtonInfoList[i] = info;
				}

				// The ButtonInfo list must exist before this call, because ResizeBitmaps looks
				// entries up by list position.
				ResizeBitmaps();
			}
		}

		#endregion

		#region Select Button

		/// <summary>
		/// colorIndex is a bit position: colorIndex 1 gives flag 2, so the button is drawn with
		/// overlay style 1. A button can hold several flags at once. Only the first button with a
		/// matching ListPosition changes, and an unknown position does nothing.
		/// </summary>
		public void SelectButton(int buttonListPosition, int colorIndex)
		{
			Trace.Function();
			int flag = 1 << colorIndex;
			foreach (ButtonInfo info in _ButtonInfoList)
			{
				if (info.ButtonRow.ListPosition == buttonListPosition)
				{
					info.ColorIndex |= flag;
					DrawBitmaps();
					return;
				}
			}
		}

		#endregion

		#region Deselect Button

		/// <summary>
		/// Clears only the given bit, so other styles set on the button stay.
		/// </summary>
		public void DeselectButton(int buttonListPosition, int colorIndex)
		{
			Trace.Function();
			int flag = 1 << colorIndex;
			foreach (ButtonInfo info in _ButtonInfoList)
			{
				if (info.ButtonRow.ListPosition == buttonListPosition)
				{
					info.ColorIndex &= ~flag;
					DrawBitmaps();
					return;
				}
			}
		}

		#endregion

		#region Reset All Buttons

		/// <summary>
		/// Clears every flag and redraws once, after all buttons have changed.
		/// </summary>
		public void ResetAllButtons()
		{
			Trace.Function();
			foreach (ButtonInfo info in _ButtonInfoList)
			{
				info.ColorIndex = 0;
			}
			DrawBitmaps();
		}
		#endregion

		#region ButtonClickEventHandler

		public class ButtonClickEventArgs
		{
			private int _ListPosition;

			public ButtonClickEventArgs(int listPosition)
			{
				_ListPosition = listPosition;
			}

			public int ListPosition
			{
				get { return _ListPosition; }
			}
		}

		public delegate void ButtonClickEventHandler(object sender, ButtonClickEventArgs e);
		#endregion

		#endregion

		#region Private Implementation

		/// <summary>
		/// Per-button state: the data row, its scaled overlay bitmap, which this control owns and
		/// disposes, and ColorIndex, a bit set of overlay style indexes.
		/// </summary>
		class ButtonInfo
		{
			public DeviceConfigDS.DeviceButtonRow ButtonRow;
			public Bitmap Bitmap;
			public int ColorIndex;

			public ButtonInfo()
			{
				ButtonRow = null;
				Bitmap = null;
				ColorIndex = 0;
			}
		}

		private DeviceConfigDS.DeviceRow _CurrentDevice;
		private Bitmap _DeviceBitmap;
		private ButtonInfo[] _ButtonInfoList;
		/// <summary>
		/// A zero width or height means no picture has been built, and DrawBitmaps checks for this.
		/// </summary>
		private Size _ScaledBitmapSize;
		private Point _ImageOffset;
		private Bitmap _CompositeBitmap;
		private string _CompositeBitmapKey;
		private ImageAttributes[] _ImageAttributesList;

		// cache of _CompositeBitmaps for reuse
		private BitmapCache _Cache = new BitmapCache();

		#region Sizing

		/// <summary>
		/// Fits the device image into the control and makes scaled copies of the device and button
		/// images at that same size, so image pixel coordinates line up for both drawing and
		/// hit-testing.
		/// </summary>
		private void ResizeBitmaps()
		{
			Trace.Function();

			// do nothing if no current device
			if (_CurrentDevice == null)
			{
				return;
			}

			// kill all the old bitmaps
			DisposeBitmaps();

			// load device bitmap
			Bitmap bitmap = Globals.LoadBitmap(_CurrentDevice.ImageName);

			// calculate scale factor to fit bitmap to control
			double widthScale = (double) Width / (double) bitmap.Width;
			double heightScale = (double) Height / (double) bitmap.Height;
			// In every branch the factor ends up as the smaller ratio. For example, an 800x400
			// image in a 400x300 control gives 0.5 and 0.75, so the factor is 0.5 and the scaled
			// size is 400x200.
			double maxScale = 1.0;

			// determine maximum scale factor
			if (widthScale < 1.0 || heightScale < 1.0)
			{
				if (widthScale < 1.0 && heightScale < 1.0)
				{
					maxScale = Math.Min(widthScale, heightScale);
				}
				else if (widthScale < 1.0)
				{
					maxScale = widthScale;
				}
				else
				{
					maxScale = heightScale;
				}
			}
			else
			{
				maxScale = Math.Min(widthScale, heightScale);
			}

			// don't scale images enlarged
			// unless device is low front head
			if (_CurrentDevice.LFH == 0)
			{
				// For LFH 0 the image may shrink but never grow. For example, a 200x100 image in a
				// 400x300 control stays at 200x100, drawn at offset 0,0.
				if (maxScale > 1.0)
				{
					maxScale = 1.0;
				}
			}

			// calculate image boundary and offsets
			_ScaledBitmapSize = new Size((int) (bitmap.Width * maxScale), (int) (bitmap.Height * maxScale));
			// Truncation to int can give zero for a tiny control. Returning here leaves the
			// bitmaps disposed, and the zero size makes DrawBitmaps do nothing.
			if (_ScaledBitmapSize.Width == 0 || _ScaledBitmapSize.Height == 0)
			{
				return;
			}

			// calc offset from upper left
			// low front head is centered in control
			// others offset is 0,0
			if (_CurrentDevice.LFH == 0)
			{
				_ImageOffset = new Point(0, 0);
			}
			else
			{
				// For the same 200x100 image with LFH nonzero, the factor is 2 and the image
				// becomes 400x200, centred at offset 0,50.
				_ImageOffset = new Point((Width - _ScaledBitmapSize.Width) / 2, (Height -  _ScaledBitmapSize.Height) / 2);
			}

			// scale device bitmap
			_DeviceBitmap = new Bitmap(bitmap, _ScaledBitmapSize);

			// scale device buttom bitmaps
			foreach (DeviceConfigDS.DeviceButtonRow row in _CurrentDevice.GetDeviceButtonRows())
			{
				// LoadBitmap returns a shared cached image, so only the scaled copy made here is
				// owned by this control and disposed later.
				bitmap = Globals.LoadBitmap(row.ImageName);
				ButtonInfo info = GetButtonInfoByListPosition(row.ListPosition);
				info.Bitmap = new Bitmap(bitmap, _ScaledBitmapSize);
			}
			
			DrawBitmaps();
		}
		#endregion

		#region Dispose Bitmaps

		/// <summary>
		/// Releases the scaled bitmaps this control owns and empties _Cache, because the cached
		/// composites were built at the old size or for the old device.
		/// </summary>
		private void DisposeBitmaps()
		{
			Trace.Function();
			if (_DeviceBitmap != null)
			{
				_DeviceBitmap.Dispose();
				_DeviceBitmap = null;
			}

			if (_ButtonInfoList != null)
			{
				foreach (ButtonInfo info in _ButtonInfoList)
				{
					if (info.Bitmap != null)
					{
						info.Bitmap.Dispose();
						info.Bitmap = null;
					}
				}
			}
			_Cache.Clear();
			_CompositeBitmapKey = string.Empty;
		}

		#endregion

		#region Draw Bitmaps

		/// <summary>
		/// Returns early if the key is unchanged and reuses a cached composite for a known key.
		/// Otherwise it paints a client-sized bitmap with background margins, then the device
		/// image, then the overlays, and stores it under the key.
		/// </summary>
		private void DrawBitmaps()
		{
			Trace.Function();

			// do nothing if no current device
			if (_CurrentDevice == null)
			{
				return;
			}

			// do nothing if no picture has been created
			if (_ScaledBitmapSize.Width == 0 || _ScaledBitmapSize.Height == 0)
			{
				return;
			}

			// make hash for button state
			// this is key to the composite bitmap cache
			string hash = GetPictureHash();

			// do nothing if no change in hash
			if (_CompositeBitmapKey == hash)
			{
				return;
			}

			// try cache for hash
			if (_Cache.Contains(hash))
			{
				_CompositeBitmap = _Cache.Get(hash);
				_CompositeBitmapKey = hash;
				Invalidate();
				return;
			}

			// make client and image rectangles
			Rectangle clientRect = new Rectangle(0, 0, Width, Height);
			Rectangle imageRect = new Rectangle(_ImageOffset, _ScaledBitmapSize);

			// create the composite bitmap
			_CompositeBitmap = new Bitmap(clientRect.Width, clientRect.Height, _DeviceBitmap.PixelFormat);
			Graphics g = Graphics.FromImage(_CompositeBitmap);

			// color the background
			using (SolidBrush bkBrush = new SolidBrush(BackColor))
			{
				// Only the margins outside the image rectangle are filled, because the device
				// image covers the rest.
				if (imageRect.Top > clientRect.Top)
				{
					g.FillRectangle(bkBrush,
						0, 0, clientRect.Width, imageRect.Top);
				}

				if (imageRect.Bottom < clientRect.Bottom)
				{
					g.FillRectangle(bkBrush,
						0, imageRect.Bottom,
						clientRect.Width, clientRect.Bottom - imageRect.Bottom);
				}

				if (imageRect.Left > clientRect.Left)
				{
					g.FillRectangle(bkBrush,
						0, 0, imageRect.Left, clientRect.Height);
				}

				if (imageRect.Right < clientRect.Right)
				{
					g.FillRectangle(bkBrush,
						imageRect.Right, 0,
						clientRect.Right - imageRect.Right, clientRect.Height);
				}
			}

			// draw device bitmap
			g.DrawImage(_DeviceBitmap, imageRect,
				0, 0, _DeviceBitmap.Width, _DeviceBitmap.Height,
				GraphicsUnit.Pixel, null);

			// draw button bitmaps
			for (int attrIndex = 0; attrIndex < _ImageAttributesList.Length; attrIndex++)
			{
				// Styles are drawn in index order, so a button with both bits set gets its style 1
				// overlay on top of style 0. Flags above bit 1 are never drawn.
				int flag = 1 << attrIndex;
				foreach (ButtonInfo info in _ButtonInfoList)
				{
					if ((info.ColorIndex & flag) == flag)
					{
						g.DrawImage(info.Bitmap, imageRect,
							0, 0, _DeviceBitmap.Width - 1, _DeviceBitmap.Height - 1,
							GraphicsUnit.Pixel, _ImageAttributesList[attrIndex]);
					}
				}
			}

			g.Dispose();

			// key to cache
			_Cache.Add(hash, _CompositeBitmap);
			// The composite now belongs to the cache entry, and later draws for the same key fetch
			// it from there.
			_CompositeBitmapKey = hash;

			// force repaint
			Invalidate();
		}

		/// <summary>
		/// Rebuilds the scaled images and composite for the new client size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			Trace.Function();
			base.OnResize(e);
			ResizeBitmaps();
		}
		#endregion

		#region Button/XY Lookup

		/// <summary>
		/// Linear search that returns null when no button has that position.
		/// </summary>
		private ButtonInfo GetButtonInfoByListPosition(int listPosition)
		{
			Trace.Function();
			foreach (ButtonInfo info in _ButtonInfoList)
			{
				if (info.ButtonRow.ListPosition == listPosition)
				{
					return info;
				}
			}
			return null;
		}

		/// <summary>
		/// Converts control coordinates to image coordinates by removing the offset. Points outside
		/// the image return null. Otherwise it returns the first button in list order whose overlay
		/// pixel at that point differs in RGB from BackColor; alpha is ignored.
		/// </summary>
		private ButtonInfo GetButtonInfoByXY(int x, int y)
		{
			Trace.Function();

			// check to se if in image
			int scaledX = x - _ImageOffset.X;
			int scaledY = y - _ImageOffset.Y;
			if (scaledX < 0 || scaledX >= _ScaledBitmapSize.Width)
			{
				return null;
			}
			if (scaledY < 0 || scaledY >= _ScaledBitmapSize.Height)
			{
				return null;
			}

			foreach (ButtonInfo info in _ButtonInfoList)
			{
				Color pixel = info.Bitmap.GetPixel(scaledX, scaledY);
				if (pixel.R != BackColor.R ||
					pixel.G != BackColor.G ||
					pixel.B != BackColor.B)
				{
					return info;
				}
			}

			return null;
		}
		#endregion

		#region Button Click

		/// <summary>
		/// Hit-tests on release, and a release outside every button raises nothing.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			Trace.Function();
			base.OnMouseUp(e);
			ButtonInfo info = GetButtonInfoByXY(e.X, e.Y);
			if (info != null)
			{
				FireButtonClick(info.ButtonRow.ListPosition);
			}
		}

		public event ButtonClickEventHandler ButtonClick;
		private void FireButtonClick(int listPosition)
		{
			Trace.Function();
			// Copying the delegate to a local means a handler removed between the null check and
			// the call cannot cause a null invocation.
			ButtonClickEventHandler handler = ButtonClick;
			if (handler != null)
			{
				handler(this, new ButtonClickEventArgs(listPosition));
			}
		}
		#endregion

		#region Rendering

		/// <summary>
		/// Draws the composite at 0,0 without scaling, and because it was built at client size it
		/// fills the control.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Trace.Function();
			if (_CompositeBitmap != null)
			{
				e.Graphics.DrawImageUnscaled(_CompositeBitmap, 0, 0);
			}
		}

		/// <summary>
		/// Skips the background erase while a composite exists, since the composite paints its own
		/// margins.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			Trace.Function();
			if (_CompositeBitmap == null)
			{
				base.OnPaintBackground(pevent);
			}
		}
		#endregion

		#region Misc

		/// <summary>
		/// Builds the cache key from LFH followed by "_" and 8 hex digits for each button, looked
		/// up by positions 0 through count minus one. For example, LFH 0 with two buttons flagged 1
		/// and 0 gives 0_00000001_00000000.
		/// </summary>
		private string GetPictureHash()
		{
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < _ButtonInfoList.Length; i++)
			{
				ButtonInfo info = GetButtonInfoByListPosition(i);
				builder.Append("_");
				builder.Append(info.ColorIndex.ToString("x8"));
			}
			string hash = string.Format("{0}{1}", _CurrentDevice.LFH, builder.ToString());
			return hash;
		}
		#endregion

		#endregion
	}
}
