using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Win32;
using PIA.SpMikeCtrl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DeviceConfiguration.Tests
{
	/// <summary>
	/// Starts the program's main window as Startup does, with the device stand-in's file, and
	/// drives it where a user does: menus and tool bars, the grid, the picture, the options.
	/// </summary>
	internal static class Harness
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Starts with no saved view settings and the given device stand-in lines.</summary>
		public static MainForm Start(params string[] deviceLines)
		{
			Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Zentevik Speech Processing Dictation Systems", false);
			string file = Path.GetTempFileName();
			File.WriteAllLines(file, deviceLines);
			return Open(file);
		}

		/// <summary>Starts with the device file as it is and the settings the last run saved.</summary>
		public static MainForm Open(string deviceFile)
		{
			// messages still queued for the last test's window
			Application.DoEvents();
			Environment.SetEnvironmentVariable(SpeechMikeControlClass.FileVariable, deviceFile);
			MainForm form = null;
			Assert.Empty(Answer(DialogResult.OK, delegate
			{
				form = new MainForm();
				form.Show();
				Application.DoEvents();
			}));
			return form;
		}

		public static T Get<T>(object target, string name)
		{
			Type type = target as Type ?? target.GetType();
			FieldInfo field = type.GetField(name, Members);
			return (T) (field != null ? field.GetValue(target as Type == null ? target : null) : type.GetProperty(name, Members).GetValue(target, null));
		}

		public static void Set(object target, string name, object value)
		{
			target.GetType().GetField(name, Members).SetValue(target, value);
		}

		public static object Call(object target, string name, params object[] args)
		{
			Type type = target as Type ?? target.GetType();
			return type.GetMethod(name, Members).Invoke(target as Type == null ? target : null, args);
		}

		public static DeviceConfigDS Document(MainForm form)
		{
			return Get<DeviceConfigDS>(form, "EditorDS");
		}

		public static DeviceConfigDS.ButtonConfigurationRow Button(MainForm form, string buttonId)
		{
			DeviceConfigDS document = Document(form);
			return document.ButtonConfiguration.FindByLFHButtonId(document.Device[0].LFH, buttonId);
		}

		public static SpeechMikeControlClass Device(MainForm form)
		{
			return Get<SpeechMikeControlClass>(form, "_SpMikeCtrl");
		}

		public static DataGridView Grid(MainForm form)
		{
			return (DataGridView) Get<UltraGrid>(form, "ButtonEditGrid").Controls[0];
		}

		/// <summary>
		/// Opens the drop-down of the grid's cell, which shows the cell's entry, picks the entry
		/// with the given text, as a user does, and commits it.
		/// </summary>
		public static void Pick(MainForm form, string buttonId, string column, string text)
		{
			DataGridView grid = Grid(form);
			foreach (DataGridViewRow row in grid.Rows)
			{
				if (buttonId.Equals(row.Cells["ButtonId"].Value))
				{
					grid.CurrentCell = row.Cells[column];
					Assert.True(grid.BeginEdit(true));
					ComboBox box = (ComboBox) grid.EditingControl;
					Assert.Equal(grid.CurrentCell.FormattedValue, box.Text);
					box.SelectedIndex = box.FindStringExact(text);
					Call(form, "UpdateData");
				}
			}
		}

		public static string StatusText(MainForm form)
		{
			return Get<Infragistics.Win.UltraWinStatusBar.UltraStatusBar>(form, "UStatusBar").Panels["DevicePanel"].Text;
		}

		/// <summary>The colour bits of the picture's buttons, by button id.</summary>
		public static Dictionary<string, int> Colors(Control picture)
		{
			Dictionary<string, int> colors = new Dictionary<string, int>();
			foreach (object info in Get<Array>(picture, "_ButtonInfoList"))
				colors[Get<DeviceConfigDS.DeviceButtonRow>(info, "ButtonRow").ButtonId] = Get<int>(info, "ColorIndex");
			return colors;
		}

		public static Dictionary<string, int> Colors(MainForm form)
		{
			return Colors(Get<DevicePictureControl>(form, "DevicePicture"));
		}

		/// <summary>A point of the picture control inside the button's region.</summary>
		public static System.Drawing.Point PointOf(DevicePictureControl picture, string buttonId)
		{
			System.Drawing.Point offset = Get<System.Drawing.Point>(picture, "_ImageOffset");
			foreach (object info in Get<Array>(picture, "_ButtonInfoList"))
			{
				System.Drawing.Bitmap bitmap = Get<System.Drawing.Bitmap>(info, "Bitmap");
				if (Get<DeviceConfigDS.DeviceButtonRow>(info, "ButtonRow").ButtonId == buttonId)
					for (int y = 0; y < bitmap.Height; y++)
						for (int x = 0; x < bitmap.Width; x++)
							if (bitmap.GetPixel(x, y).G < 160)
								return new System.Drawing.Point(x + offset.X, y + offset.Y);
			}
			throw new ArgumentException(buttonId);
		}

		public static void MouseUp(Control control, System.Drawing.Point point)
		{
			Call(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
		}

		/// <summary>
		/// The menu or tool bar item at the end of a path of tool keys; a list entry is named by its
		/// text, value or tag. Menus on the way are opened, as a user opens them.
		/// </summary>
		public static ToolStripItem Item(MainForm form, params string[] path)
		{
			List<ToolStrip> strips = new List<ToolStrip>();
			foreach (Control area in form.Controls)
				foreach (Control strip in area.Controls)
					if (strip is ToolStrip)
						strips.Add((ToolStrip) strip);
			ToolStripItemCollection items = null;
			if (path[0] == "SplitterMenu")
			{
				ContextMenuStrip menu = Get<Control>(form, "PictureGridSplitter").ContextMenuStrip;
				menu.Show();
				menu.Hide();
				items = menu.Items;
				path = new string[] { path[1] };
			}
			ToolStripItem found = null;
			foreach (string key in path)
			{
				found = null;
				foreach (ToolStripItemCollection candidates in items == null ? strips.ConvertAll(s => s.Items) : new List<ToolStripItemCollection> { items })
					foreach (ToolStripItem item in candidates)
						if (found == null && (key == item.Text || (item.Tag is ListToolItem ? Matches((ListToolItem) item.Tag, key) : item.Name == key)))
							found = item;
				Assert.True(found != null, "no menu item " + key);
				ToolStripDropDownItem dropDown = found as ToolStripDropDownItem;
				if (dropDown != null)
				{
					dropDown.ShowDropDown();
					items = dropDown.DropDownItems;
				}
			}
			for (ToolStripItem opened = found; opened != null; opened = opened.OwnerItem)
				if (opened is ToolStripDropDownItem)
					((ToolStripDropDownItem) opened).HideDropDown();
			return found;
		}

		private static bool Matches(ListToolItem item, string key)
		{
			return key.Equals(Convert.ToString(item.Value)) || key.Equals(item.Tag);
		}

		/// <summary>Clicks the item; a message box or dialog that shows fails the test.</summary>
		public static void Click(MainForm form, params string[] path)
		{
			Assert.Empty(Click(form, DialogResult.Cancel, path));
		}

		/// <summary>Clicks the item, answering the message boxes it shows; returns their texts.</summary>
		public static List<string> Click(MainForm form, DialogResult answer, params string[] path)
		{
			ToolStripItem item = Item(form, path);
			List<string> texts = Answer(answer, delegate { item.PerformClick(); });
			Application.DoEvents();
			return texts;
		}

		/// <summary>Runs the action, answering each message box or dialog it shows.</summary>
		public static List<string> Answer(DialogResult answer, Action action)
		{
			List<string> texts = new List<string>();
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form open in new List<Form>(Application.OpenForms.Cast()))
					{
						if (open.Modal)
						{
							texts.Add(open.GetType().Name == "MessageBoxForm" ? Get<string>(open, "msgbox_text") : open.Text);
							open.DialogResult = answer;
						}
					}
				};
				timer.Start();
				action();
			}
			return texts;
		}

		private static IEnumerable<Form> Cast(this FormCollection forms)
		{
			foreach (Form form in forms)
				yield return form;
		}
	}
}
