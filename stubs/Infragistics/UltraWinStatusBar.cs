// Replacement for Infragistics.Win.UltraWinStatusBar: a status bar of keyed panels, built on
// StatusStrip. Only what MainForm uses.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
	public enum PanelSizingMode { Fixed, Spring, Automatic }

	public class UIElementMargins
	{
		public UIElementMargins(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Left { get; private set; }
		public int Top { get; private set; }
		public int Right { get; private set; }
		public int Bottom { get; private set; }
	}

	public class UltraStatusPanel
	{
		internal readonly ToolStripStatusLabel Label = new ToolStripStatusLabel();

		public string Key { get; set; }

		public string Text
		{
			get { return Label.Text; }
			set { Label.Text = value; }
		}

		public string ToolTipText
		{
			get { return Label.ToolTipText; }
			set { Label.ToolTipText = value; }
		}

		public int Width
		{
			get { return Label.Width; }
			set
			{
				Label.AutoSize = false;
				Label.Width = value;
			}
		}

		/// <summary>
		/// Fixed is stored as not springing, so it reads back as Automatic; the library keeps Fixed
		/// as a mode of its own.
		/// </summary>
		public PanelSizingMode SizingMode
		{
			get { return Label.Spring ? PanelSizingMode.Spring : PanelSizingMode.Automatic; }
			set { Label.Spring = value == PanelSizingMode.Spring; }
		}
	}

	public class UltraStatusPanelsCollection : KeyedList<UltraStatusPanel>
	{
		private readonly UltraStatusBar _Owner;

		internal UltraStatusPanelsCollection(UltraStatusBar owner)
		{
			_Owner = owner;
		}

		protected override string KeyOf(UltraStatusPanel item)
		{
			return item.Key;
		}

		protected override void InsertItem(int index, UltraStatusPanel item)
		{
			base.InsertItem(index, item);
			_Owner.Items.Insert(index, item.Label);
		}
	}

	public class UltraStatusBar : StatusStrip
	{
		private readonly Hashtable _StatusBarTexts = new Hashtable();

		public UltraStatusBar()
		{
			Panels = new UltraStatusPanelsCollection(this);
			ShowItemToolTips = true;
			SizingGrip = false;
		}

		public UltraStatusPanelsCollection Panels { get; private set; }

		public new UIElementMargins Padding { get; set; }

		/// <summary>The text shows in the first panel while the mouse is over the control.</summary>
		public void SetStatusBarText(Control control, string text)
		{
			_StatusBarTexts[control] = text;
			control.MouseEnter += new EventHandler(Control_MouseEnter);
			control.MouseLeave += new EventHandler(Control_MouseLeave);
		}

		private void Control_MouseEnter(object sender, EventArgs e)
		{
			Panels[0].Text = (string) _StatusBarTexts[sender];
		}

		private void Control_MouseLeave(object sender, EventArgs e)
		{
			Panels[0].Text = string.Empty;
		}
	}
}
