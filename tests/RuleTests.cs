/*
 * Tests how settings are read, how the device picture is drawn and hit-tested, how old
 * foot-control files are converted or refused, how the recent-files list is kept, and how actions
 * follow the attached devices. Each form test starts from Harness.Start, optionally with device
 * attach lines. The tests then drive private members through Harness by name and check both the
 * document and the messages shown. The INI test rewrites the shared settings file, so it restores
 * the file afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using PIA.SpMikeCtrl;
using Xunit;

namespace DeviceConfiguration.Tests
{
	/// <summary>The rules that the jobs rest on.</summary>
	public class RuleTests
	{
		[Fact]
		public void IniSetting_ReadsYesNoTrueFalseOneZero_ElseTheDefault()
		{
			string ini = Globals.MakePath("DeviceConfiguration.ini");
			// The shipped contents are kept so the finally block can put them back even when an
			// assertion fails.
			string shipped = File.ReadAllText(ini);
			File.WriteAllText(ini, "[Other]\nB=1\n[DeviceConfiguration.exe]\nA = Yes \nB=no\nC=TRUE\nD=0\nE=maybe\nF=\nLong=" + new string('x', 120) + "\n");
			try
			{
				Assert.True(Globals.GetIniSetting("A", false));
				Assert.False(Globals.GetIniSetting("B", true));
				Assert.True(Globals.GetIniSetting("C", false));
				Assert.False(Globals.GetIniSetting("D", true));
				Assert.True(Globals.GetIniSetting("E", true));
				Assert.False(Globals.GetIniSetting("F", false));
				Assert.True(Globals.GetIniSetting("Missing", true));
				Assert.Equal("fallback", Globals.GetIniSetting("Missing", "fallback"));
				// A 120-character value comes back as 99 characters, so reads are capped at that
				// length.
				Assert.Equal(99, Globals.GetIniSetting("Long", string.Empty).Length);
			}
			finally
			{
				File.WriteAllText(ini, shipped);
			}
		}

		[Fact]
		public void Picture_KeepsOneBitForEachColour()
		{
			using (DevicePictureControl picture = new DevicePictureControl())
			{
				picture.BackColor = Color.White;
				picture.Size = new Size(100, 240);
				// The Stop button's list position is taken from the DeviceButton table, so the
				// test follows whatever order that table gives.
				picture.SetDevice(Globals.DeviceConfiguration.Device.FindByLFH(5270));
				int stop = ((DeviceConfigDS.DeviceButtonRow) Globals.DeviceConfiguration.DeviceButton.Select("LFH = 5270 AND ButtonId = 'Stop'")[0]).ListPosition;
				Point point = Harness.PointOf(picture, "Stop");
				Color plain = Harness.Get<Bitmap>(picture, "_CompositeBitmap").GetPixel(point.X, point.Y);

				picture.SelectButton(stop, 0);
				picture.SelectButton(stop, 1);
				// The colour indexes act as bits. Selecting 0 then 1 gives 1|2 = 3, and the other
				// buttons stay at 0.
				Assert.Equal(3, Harness.Colors(picture)["Stop"]);
				Assert.Equal(0, Harness.Colors(picture)["Play"]);
				Color both = Harness.Get<Bitmap>(picture, "_CompositeBitmap").GetPixel(point.X, point.Y);

				picture.DeselectButton(stop, 0);
				// Removing colour 0 from 3 leaves 2, and the pixel must then differ from both the
				// unselected and the two-colour drawing.
				Assert.Equal(2, Harness.Colors(picture)["Stop"]);
				Color second = Harness.Get<Bitmap>(picture, "_CompositeBitmap").GetPixel(point.X, point.Y);
				Assert.NotEqual(plain, second);
				Assert.NotEqual(both, second);

				picture.ResetAllButtons();
				Assert.Equal(0, Harness.Colors(picture)["Stop"]);
				Assert.Equal(plain, Harness.Get<Bitmap>(picture, "_CompositeBitmap").GetPixel(point.X, point.Y));
			}
		}

		[Fact]
		public void Picture_FitsTheControlAndFindsTheButtonUnderTheMouse()
		{
			using (DevicePictureControl picture = new DevicePictureControl())
			{
				picture.BackColor = Color.White;
				picture.Size = new Size(200, 400);
				picture.SetDevice(Globals.DeviceConfiguration.Device.FindByLFH(0));
				// In a 200×400 control the LFH 0 picture stays at 100×240 with no offset.
				Assert.Equal(new Size(100, 240), Harness.Get<Size>(picture, "_ScaledBitmapSize"));
				Assert.Equal(Point.Empty, Harness.Get<Point>(picture, "_ImageOffset"));

				picture.SetDevice(Globals.DeviceConfiguration.Device.FindByLFH(5270));
				// The 5270 picture is scaled to the full height of 400 and to a width of 166, then
				// centred: (200 − 166) / 2 = 17.
				Assert.Equal(new Size(166, 400), Harness.Get<Size>(picture, "_ScaledBitmapSize"));
				Assert.Equal(new Point(17, 0), Harness.Get<Point>(picture, "_ImageOffset"));

				List<int> clicked = new List<int>();
				picture.ButtonClick += delegate(object sender, DevicePictureControl.ButtonClickEventArgs e) { clicked.Add(e.ListPosition); };
				Harness.MouseUp(picture, Harness.PointOf(picture, "Play"));
				Harness.MouseUp(picture, new Point(1, 1));
				Harness.MouseUp(picture, new Point(199, 10));
				// Only the release over Play raises ButtonClick, with list position 2. Points
				// (1,1) and (199,10) hit no button.
				Assert.Equal(new int[] { 2 }, clicked);
			}
		}

		/// <summary>
		/// Arguments come in pairs of ButtonId then EventId. The temp file name joins the LFH and
		/// the first pedal, so each case in one test writes its own file.
		/// </summary>
		private static string OldFootControlFile(int lfh, params string[] pedalsAndEvents)
		{
			string file = Path.Combine(Path.GetTempPath(), "old" + lfh + pedalsAndEvents[0] + ".smc");
			string xml = "<DeviceConfigDS><Device><LFH>" + lfh + "</LFH></Device>";
			for (int i = 0; i < pedalsAndEvents.Length; i += 2)
				xml += "<ButtonConfiguration><LFH>" + lfh + "</LFH><ButtonId>" + pedalsAndEvents[i] + "</ButtonId><EventId>" +
					pedalsAndEvents[i + 1] + "</EventId><MapBarcode>false</MapBarcode></ButtonConfiguration>";
			File.WriteAllText(file, xml + "</DeviceConfigDS>");
			return file;
		}

		/// <summary>
		/// Adds the file to the recent list and then clicks its menu entry, answering OK to any
		/// message box. It returns the messages that were shown, so an empty list means the file
		/// opened without complaint.
		/// </summary>
		private static List<string> OpenRecent(MainForm form, string file)
		{
			Harness.Call(form, "AddRecentFile", file);
			return Harness.Click(form, DialogResult.OK, "FileMenu", file);
		}

		[Fact]
		public void OldFootControlFiles_GetNumberedPedals_OrAreRefused()
		{
			using (MainForm form = Harness.Start())
			{
				// The four named pedals are renumbered: Left becomes 3, Middle 4, Center 2 and
				// Right 1.
				Assert.Empty(OpenRecent(form, OldFootControlFile(0x91A, "ButtonLeft", "Event_FootControlButton1", "ButtonMiddle",
					"Event_FootControlButton2", "ButtonCenter", "Event_FootControlButton3", "ButtonRight", "Event_FootControlButton4")));
				Assert.Equal("Event_FootControlButton1", Harness.Button(form, "3").EventId);
				Assert.Equal("Event_FootControlButton2", Harness.Button(form, "4").EventId);
				Assert.Equal("Event_FootControlButton3", Harness.Button(form, "2").EventId);
				Assert.Equal("Event_FootControlButton4", Harness.Button(form, "1").EventId);

				Assert.Empty(OpenRecent(form, OldFootControlFile(0x184C, "ButtonRight", "Event_DeviceButtonEOL", "ButtonMiddle", "Event_DeviceButtonIn")));
				Assert.Equal("Event_DeviceButtonEOL", Harness.Button(form, "2").EventId);
				Assert.Equal("Event_DeviceButtonIn", Harness.Button(form, "3").EventId);
				// Pedal 1 was not in the file, so it keeps Event_DeviceButtonRewind rather than
				// being cleared.
				Assert.Equal("Event_DeviceButtonRewind", Harness.Button(form, "1").EventId);

				string refused = Globals.GetString("ERROR_OLDFOOTCONTROL_FILE");
				Assert.Equal(new string[] { refused }, OpenRecent(form, OldFootControlFile(0x184C, "ButtonLeft", "Event_DeviceButtonStop", "ButtonCenter", "Event_DeviceButtonStop")));
				Assert.Equal(new string[] { refused }, OpenRecent(form, OldFootControlFile(2310, "ButtonLeft", "Event_DeviceButtonStop")));
				Assert.Equal(6220, Harness.Document(form).Device[0].LFH);
				Assert.Equal("Event_DeviceButtonRewind", Harness.Button(form, "1").EventId);
			}
		}

		[Fact]
		public void RecentFiles_AreNewestFirst_AtMostFour_AndCompacted()
		{
			using (MainForm form = Harness.Start())
			{
				foreach (string name in new string[] { "a", "b", "c", "d", "e", "c" })
					Harness.Call(form, "AddRecentFile", "/tmp/" + name + ".smc");
				UltraToolbarsManager manager = Harness.Get<UltraToolbarsManager>(form, "UToolbarMgr");
				List<object> order = new List<object>();
				foreach (ListToolItem item in ((ListTool) manager.Tools["FileRecentFiles"]).ListToolItems)
					order.Add(item.Tag);
				// Adding c again moves it to the front, and only four entries are kept, so a drops
				// out: c, e, d, b.
				Assert.Equal(new object[] { "/tmp/c.smc", "/tmp/e.smc", "/tmp/d.smc", "/tmp/b.smc" }, order);

				string longPath = "/home/someone/dictation/configurations/for/the/office/settings.smc";
				Harness.Call(form, "AddRecentFile", longPath);
				string text = Harness.Item(form, "FileMenu", longPath).Text;
				Assert.StartsWith("&1 /home/", text);
				Assert.EndsWith(".../settings.smc", text);
				// The entry text is "&1 " plus the path compacted to 39 characters, which keeps
				// the start and the file name and puts "..." between them.
				Assert.Equal(3 + 39, text.Length);
			}
		}

		[Fact]
		public void Actions_FollowTheConnectedDevices()
		{
			using (MainForm form = Harness.Start("attach 1 5270 265"))
			{
				SpeechMikeControlClass device = Harness.Device(form);
				device.HandleLine("attach 2 5270 264");
				// With two devices attached, upload is offered and download is not, and trackball
				// speed is disabled.
				Assert.True(Harness.Item(form, "ToolUploadSettings").Enabled);
				Assert.False(Harness.Item(form, "ToolDownloadSettings").Enabled);
				Assert.False(Harness.Get<GroupBox>(form, "TrackballSpeedGroup").Enabled);

				device.HandleLine("detach 1");
				device.HandleLine("detach 2");
				device.HandleLine("attach 4 1234 265");
				// An LFH the program does not know, such as 1234, leaves the status at "no
				// device".
				Assert.Equal("no device", Harness.StatusText(form));
				device.HandleLine("attach 3 5272 265");
				Assert.False(Harness.Item(form, "ToolUploadSettings").Enabled);
				Assert.True(Harness.Item(form, "ToolDownloadSettings").Enabled);
				Assert.False(Harness.Get<GroupBox>(form, "TroubleshooterGroup").Enabled);
				Assert.True(Harness.Get<GroupBox>(form, "TrackballSpeedGroup").Enabled);

				// A new document for 2320 enables the foot-control upload and the troubleshooter,
				// while general upload stays off.
				Harness.Click(form, "FileMenu", "FileNewMenu", "2320");
				Assert.True(Harness.Item(form, "ActionMenu", "ActionUploadFootControlSettings").Enabled);
				Assert.True(Harness.Get<GroupBox>(form, "TroubleshooterGroup").Enabled);
				Assert.False(Harness.Item(form, "ToolUploadSettings").Enabled);
			}
		}

		[Fact]
		public void Upload_ToSeveralDevices_AsksFirst_AndSetsTheSpeedFromFirmware19()
		{
			using (MainForm form = Harness.Start("attach 1 5270 265", "attach 2 5270 264"))
			{
				Harness.Click(form, "FileMenu", "FileNewMenu", "5270");
				TrackBar speed = Harness.Get<TrackBar>(form, "TrackballSpeedControl");
				speed.Value = 3;
				// Setting Value does not raise Scroll, so OnScroll is called to push the new speed
				// into the document.
				Harness.Call(speed, "OnScroll", EventArgs.Empty);
				SpeechMikeControlClass device = Harness.Device(form);

				// Uploading to more than one device first asks for confirmation. Answering No
				// uploads nothing, so device 1's scroll wheel stays off.
				Assert.Equal(new string[] { Globals.GetString("UPLOAD_TO_MULTIPLE_DEVICES", 5270) }, Harness.Click(form, DialogResult.No, "ToolUploadSettings"));
				Assert.False(device.get_ScrollWheel(1));

				Harness.Click(form, DialogResult.Yes, "ToolUploadSettings");
				Assert.True(device.get_ScrollWheel(1));
				Assert.True(device.get_ScrollWheel(2));
				// After Yes both devices get the scroll wheel, but only device 1, attached with
				// 265, takes the new trackball speed. Device 2, attached with 264, stays at Slow.
				Assert.Equal(spmTrackballSensitivity.spmTrackballSensitivityFastest, device.get_TrackballSensitivity(1));
				Assert.Equal(spmTrackballSensitivity.spmTrackballSensitivitySlow, device.get_TrackballSensitivity(2));
			}
		}
	}
}
