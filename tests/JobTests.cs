using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Win32;
using PIA.SpMikeCtrl;
using Xunit;

namespace DeviceConfiguration.Tests
{
	/// <summary>One test for each job of the program, driven where a user drives it.</summary>
	public class JobTests
	{
		/// <summary>
		/// With no device attached, the picture falls back to a catalogue device whose LFH reads as
		/// 0, and no device is selected.
		/// </summary>
		[Fact]
		public void Start_WithoutDevice_ShowsTheCataloguePicture()
		{
			using (MainForm form = Harness.Start())
			{
				foreach (string menu in new string[] { "FileMenu", "ViewMenu", "ActionMenu", "HelpMenu", "ToolNewMenu", "ToolOpen" })
					Assert.NotNull(Harness.Item(form, menu));
				Assert.Equal("no device", Harness.StatusText(form));
				Assert.Equal(0, Harness.Get<DeviceConfigDS.DeviceRow>(Harness.Get<DevicePictureControl>(form, "DevicePicture"), "_CurrentDevice").LFH);
				Assert.Null(Harness.Get<object>(form, "_SelectedDevice"));
			}
		}

		[Fact]
		public void Start_WithOneDevice_StartsFromItsDownloadedSettings()
		{
			// The set line uses the same key form as SetButtonEvent, instance id, ".Button." and
			// the button name, so the device reports Play for Record. The document then holds that
			// event name without its "spmEvent" prefix. Firmware text 265 is 0x0109, which the
			// status bar shows as 01.09.
			using (MainForm form = Harness.Start("attach 7 5270 265", "set 7.Button.spmRecord spmEventPlay"))
			{
				Assert.Equal(5270, Harness.Document(form).Device[0].LFH);
				Assert.Equal("Play", Harness.Button(form, "Record").EventId);
				Assert.Equal("Push-button Hand-held (LFH 5270, firmware 01.09)", Harness.StatusText(form));
				Assert.Equal("Untitled - Device Configuration", form.Text);
			}
		}

		[Fact]
		public void FileNew_LoadsTheCatalogueDefaults()
		{
			using (MainForm form = Harness.Start())
			{
				// The tool-bar New drop-down is found by its entry's value 5262. The grid then
				// gets one row for each catalogue button configuration row of that device.
				Harness.Click(form, "ToolNewMenu", "5262");
				Assert.Equal(Globals.DeviceConfiguration.Device.FindByLFH(5262).GetButtonConfigurationRows().Length, Harness.Grid(form).Rows.Count);
				Assert.Equal("FastForward", Harness.Button(form, "SLFastForward").EventId);
				Assert.True(Harness.Get<CheckBox>(form, "EnableScrollWheelCheck").Checked);
				Assert.Equal(5262, Harness.Get<DeviceConfigDS.DeviceRow>(Harness.Get<DevicePictureControl>(form, "DevicePicture"), "_CurrentDevice").LFH);
				Assert.Equal("Untitled - Device Configuration", form.Text);
				Assert.True(Harness.Item(form, "FileMenu", "FileSave").Enabled);
			}
		}

		[Fact]
		public void Grid_EditsEventsAndFollowsThePicture()
		{
			using (MainForm form = Harness.Start())
			{
				// The 5280 hand-held shows the barcode column. Its EventId column draws its
				// entries from the very collection of the EventIdList value list; Assert.Same
				// checks that they are the same object, not a copy.
				Harness.Click(form, "FileMenu", "FileNewMenu", "5280");
				DataGridView grid = Harness.Grid(form);
				UltraGridLayout layout = Harness.Get<UltraGrid>(form, "ButtonEditGrid").DisplayLayout;
				Assert.True(grid.Columns["MapBarcode"].Visible);
				Assert.Same(layout.ValueLists["EventIdList"].ValueListItems, ((DataGridViewComboBoxColumn) grid.Columns["EventId"]).DataSource);

				// Picking a new event makes Stop the current row. The picture gives the current
				// row's button colour bits 2 and leaves every other button at 0.
				Harness.Pick(form, "Stop", "EventId", "End of Letter");
				Assert.Equal("EOL", Harness.Button(form, "Stop").EventId);
				Assert.Equal("End of Letter", grid.CurrentCell.FormattedValue);
				Dictionary<string, int> colors = Harness.Colors(form);
				Assert.Equal(2, colors["Stop"]);
				Assert.Equal(0, colors["Record"]);

				DevicePictureControl picture = Harness.Get<DevicePictureControl>(form, "DevicePicture");
				// A click at the first dark pixel of Insert's region, found by PointOf, moves the
				// grid's current row to Insert. The selection colour moves with it.
				Harness.MouseUp(picture, Harness.PointOf(picture, "Insert"));
				Assert.Equal("Insert", grid.CurrentRow.Cells["ButtonId"].Value);
				Assert.Equal(2, Harness.Colors(form)["Insert"]);
				Assert.Equal(0, Harness.Colors(form)["Stop"]);

				// The picked event has changed the document, so Yes is given to any message box
				// that shows. For the 2330 foot control, the grid hides the barcode column and
				// switches the EventId column to the foot-control value list.
				Harness.Click(form, DialogResult.Yes, "FileMenu", "FileNewMenu", "2330");
				Assert.False(grid.Columns["MapBarcode"].Visible);
				Assert.Same(layout.ValueLists["FootControlEventIdList"].ValueListItems, ((DataGridViewComboBoxColumn) grid.Columns["EventId"]).DataSource);
			}
		}

		[Fact]
		public void OptionControls_WriteTheDocument()
		{
			using (MainForm form = Harness.Start())
			{
				Harness.Click(form, "FileMenu", "FileNewMenu", "5284");
				Assert.True(Harness.Get<GroupBox>(form, "ScanModeGroup").Enabled);
				// Setting Checked raises the controls' change events, and these write straight
				// into the DeviceConfiguration row checked below.
				Harness.Get<CheckBox>(form, "EnableScrollWheelCheck").Checked = false;
				Harness.Get<CheckBox>(form, "EnableScrollWheelVolumeCheck").Checked = true;
				Harness.Get<CheckBox>(form, "EnableTrackballCheck").Checked = false;
				Harness.Get<CheckBox>(form, "EnableButtonClickSuppressionCheck").Checked = true;
				Harness.Get<RadioButton>(form, "LowPowerModeRadio").Checked = true;
				Harness.Get<CheckBox>(form, "LockDeviceCheck").Checked = true;
				Harness.Get<RadioButton>(form, "ScanModeEventRadio").Checked = true;
				TrackBar speed = Harness.Get<TrackBar>(form, "TrackballSpeedControl");
				// Setting TrackBar.Value raises no Scroll event, so OnScroll is called by hand to
				// run the handler that copies the speed into the document.
				speed.Value = 3;
				Harness.Call(speed, "OnScroll", EventArgs.Empty);

				DeviceConfigDS.DeviceConfigurationRow options = Harness.Document(form).DeviceConfiguration[0];
				Assert.False(options.EnableScrollWheel);
				Assert.True(options.EnableScrollWheelVolumeControl);
				Assert.False(options.EnableTrackball);
				Assert.True(options.EnableButtonClickSuppression);
				Assert.False(options.StandardPowerMode);
				Assert.True(options.LockDeviceSettings);
				Assert.True(options.BarcodeScanModeHIDEvent);
				Assert.Equal(3, options.TrackballSpeed);

				// The 2310 foot control has no scroll wheel and no scanner, so those groups are
				// disabled. The troubleshooter group stays enabled.
				Harness.Click(form, DialogResult.Yes, "FileMenu", "FileNewMenu", "2310");
				Assert.False(Harness.Get<GroupBox>(form, "ScrollWheelOptionsGroup").Enabled);
				Assert.False(Harness.Get<GroupBox>(form, "ScanModeGroup").Enabled);
				Assert.True(Harness.Get<GroupBox>(form, "TroubleshooterGroup").Enabled);
			}
		}

		[Fact]
		public void SaveAndOpen_KeepTheSettingsAndTheRecentFile()
		{
			string file = Path.Combine(Path.GetTempPath(), "job5.smc");
			using (MainForm form = Harness.Start())
			{
				Harness.Click(form, "FileMenu", "FileNewMenu", "5270");
				Harness.Pick(form, "Record", "EventId", "Command");
				Harness.Get<CheckBox>(form, "LockDeviceCheck").Checked = true;
				// With _FileName already set, ToolSave writes without a file dialog. The
				// one-argument Click fails if any dialog shows.
				Harness.Set(form, "_FileName", file);
				Harness.Click(form, "ToolSave");
				string saved = File.ReadAllText(file);
				// The saved file carries no schema and no device Name element, but it does carry a
				// version element of 1.
				Assert.DoesNotContain("schema", saved);
				Assert.Contains("<Version>1</Version>", saved);
				Assert.DoesNotContain("<Name>", saved);

				Harness.Click(form, "FileMenu", "FileNewMenu", "2310");
				Harness.Call(form, "AddRecentFile", file);
				// The recent-file entry's text carries the "&1 " prefix, so Harness.Item finds it
				// by the value or tag of its list item instead.
				Harness.Click(form, "FileMenu", file);
				Assert.Equal("Command", Harness.Button(form, "Record").EventId);
				Assert.True(Harness.Document(form).DeviceConfiguration[0].LockDeviceSettings);
				Assert.True(Harness.Get<CheckBox>(form, "LockDeviceCheck").Checked);
				Assert.Equal("job5.smc - Device Configuration", form.Text);
				Assert.Equal("&1 " + file, Harness.Item(form, "FileMenu", file).Text);

				// a file of a device missing from the catalogue leaves no picture of the last one
				string unknown = Path.Combine(Path.GetTempPath(), "job5unknown.smc");
				// The catalogue has no LFH 1234, so opening this file shows a message box, which
				// is answered with OK. The picture must also drop the composite bitmap of the 5270
				// shown before.
				File.WriteAllText(unknown, saved.Replace("5270", "1234"));
				Harness.Call(form, "AddRecentFile", unknown);
				Harness.Click(form, DialogResult.OK, "FileMenu", unknown);
				Assert.Null(Harness.Get<Bitmap>(Harness.Get<DevicePictureControl>(form, "DevicePicture"), "_CompositeBitmap"));
			}
		}

		[Fact]
		public void ChangedDocument_IsKeptWhenTheUserSaysNo()
		{
			using (MainForm form = Harness.Start())
			{
				Harness.Click(form, "FileMenu", "FileNewMenu", "5270");
				Harness.Get<CheckBox>(form, "EnableTrackballCheck").Checked = false;
				// No keeps the changed 5270 document, including its cleared trackball option.
				// Exactly one message box, the discard confirmation, is expected.
				List<string> texts = Harness.Click(form, DialogResult.No, "FileMenu", "FileNewMenu", "2310");
				Assert.Equal(new string[] { Globals.GetString("CONFIRM_DISCARD_CHANGES") }, texts);
				Assert.Equal(5270, Harness.Document(form).Device[0].LFH);
				Assert.False(Harness.Document(form).DeviceConfiguration[0].EnableTrackball);

				Harness.Click(form, DialogResult.Yes, "FileMenu", "FileNewMenu", "2310");
				Assert.Equal(2310, Harness.Document(form).Device[0].LFH);
			}
		}

		[Fact]
		public void DownloadSettings_ReadsTheConnectedHandHeld()
		{
			using (MainForm form = Harness.Start("attach 3 5280 265"))
			{
				SpeechMikeControlClass device = Harness.Device(form);
				device.SetButtonEvent(3, spmSpeechMikeButtons.spmStop, spmConfigurationEvents.spmEventEOL);
				device.SetBarcodeTriggerButton(3, spmSpeechMikeButtons.spmPlay, true);
				device.set_BarcodeMode(3, spmBarcodeMode.spmBarcodeModeHIDEvents);
				device.set_TrackballSensitivity(3, spmTrackballSensitivity.spmTrackballSensitivityFastest);
				device.set_LowPowerMode(3, true);

				Harness.Click(form, "ActionMenu", "ActionDownloadSettings");
				Assert.Equal("EOL", Harness.Button(form, "Stop").EventId);
				Assert.True(Harness.Button(form, "Play").MapBarcode);
				Assert.True(Harness.Get<RadioButton>(form, "ScanModeEventRadio").Checked);
				Assert.True(Harness.Get<RadioButton>(form, "LowPowerModeRadio").Checked);
				// spmTrackballSensitivityFastest is the fourth enum member, index 3, and the
				// trackbar shows that index.
				Assert.Equal(3, Harness.Get<TrackBar>(form, "TrackballSpeedControl").Value);
			}
		}

		[Fact]
		public void UploadSettings_WritesTheDeviceForTheNextStart()
		{
			string deviceFile;
			using (MainForm form = Harness.Start("attach 4 5272 265"))
			{
				Harness.Pick(form, "Record", "EventId", "Command");
				Harness.Get<CheckBox>(form, "EnableScrollWheelVolumeCheck").Checked = true;
				Harness.Click(form, "ToolUploadSettings");

				spmConfigurationEvents eventId;
				Harness.Device(form).GetButtonEvent(4, spmSpeechMikeButtons.spmRecord, out eventId);
				Assert.Equal(spmConfigurationEvents.spmEventCommand, eventId);
				Assert.True(Harness.Device(form).get_ScrollWheelVolume(4));
				deviceFile = Environment.GetEnvironmentVariable(SpeechMikeControlClass.FileVariable);
			}
			// Open keeps the file and the registry as they are. The new form downloads device 4's
			// saved memory when it starts.
			using (MainForm form = Harness.Open(deviceFile))
			{
				Assert.Equal("Command", Harness.Button(form, "Record").EventId);
				Assert.True(Harness.Document(form).DeviceConfiguration[0].EnableScrollWheelVolumeControl);
			}
		}

		[Fact]
		public void FootControl_PedalsAreReadAndWrittenByDeviceId()
		{
			// 0x1844 (6212) is the LFH that older foot-control firmware reports for 6220.
			using (MainForm form = Harness.Start("attach 5 6212 265", "set spmFootControlLFH6220.Pedal1 spmEvent_DeviceButtonStopPressed"))
			{
				// An attached 6212 is treated as a 6220, and its pedal 1 entry is read under the
				// spmFootControlLFH6220 key. The document keeps the event name without "spm" and
				// "Pressed".
				Assert.Equal(6220, Harness.Document(form).Device[0].LFH);
				Assert.Equal("Event_DeviceButtonStop", Harness.Button(form, "1").EventId);

				Harness.Pick(form, "2", "EventId", "End of Letter Button");
				Harness.Click(form, "ToolFootControlMenu", "ToolUploadFootControlSettings");
				spmControlDeviceEvent pedal;
				foreach (spmDeviceID id in new spmDeviceID[] { spmDeviceID.spmFootControlLFH6220, (spmDeviceID) 0x18440911 })
				{
					Harness.Device(form).GetFootControlPedalMessage(id, 2, out pedal);
					Assert.Equal(spmControlDeviceEvent.spmEvent_DeviceButtonEOLPressed, pedal);
				}

				// This Download entry is found by its menu text. Yes answers the message box
				// raised because the edited document is about to be replaced.
				Harness.Click(form, DialogResult.Yes, "ActionMenu", "Download Foot Control 2310 Settings");
				Assert.Equal(2310, Harness.Document(form).Device[0].LFH);
				Assert.Equal("Event_FootControlButton3", Harness.Button(form, "3").EventId);
			}
		}

		[Fact]
		public void Reset_ReloadsAndUploadsTheDefaults()
		{
			using (MainForm form = Harness.Start("attach 6 5260 265"))
			{
				Assert.Equal("Record", Harness.Button(form, "SLPlay").EventId);
				List<string> texts = Harness.Answer(DialogResult.Yes, delegate { Harness.Get<Button>(form, "ResetBtn").PerformClick(); });
				Assert.Equal(new string[] { Globals.GetString("RESET_SPEECHMIKEII_CONFIRM") }, texts);
				// After reset, the catalogue default Play is in the document and has been uploaded
				// to device 6.
				Assert.Equal("Play", Harness.Button(form, "SLPlay").EventId);
				spmConfigurationEvents eventId;
				Harness.Device(form).GetButtonEvent(6, spmSpeechMikeButtons.spmSLPlay, out eventId);
				Assert.Equal(spmConfigurationEvents.spmEventPlay, eventId);
			}
		}

		[Fact]
		public void DeviceButtons_LightTheButtonsOfTheirEvent()
		{
			using (MainForm form = Harness.Start())
			{
				SpeechMikeControlClass device = Harness.Device(form);
				device.HandleLine("attach 8 5270 265");
				// In the first window, a button press on a device attached through HandleLine must
				// show no message box.
				Assert.Empty(Harness.Answer(DialogResult.OK, delegate { device.HandleLine("press 8 DeviceButtonPlay"); }));
			}
			using (MainForm form = Harness.Start("attach 8 5270 265", "set 8.Button.spmEOL spmEventPlay"))
			{
				SpeechMikeControlClass device = Harness.Device(form);
				// EOL is mapped to Play, so pressing the Play button sets colour bit 1 on every
				// button whose event is Play: the Play and EOL buttons, but not Stop.
				device.HandleLine("press 8 DeviceButtonPlay");
				Assert.Equal(1, Harness.Colors(form)["Play"] & 1);
				Assert.Equal(1, Harness.Colors(form)["EOL"] & 1);
				Assert.Equal(0, Harness.Colors(form)["Stop"] & 1);
				device.HandleLine("release 8 DeviceButtonPlay");
				Assert.Equal(0, Harness.Colors(form)["EOL"] & 1);

				device.HandleLine("press 8 MouseRight");
				Assert.Equal(1, Harness.Colors(form)["MouseButtonRight"] & 1);
				device.HandleLine("release 8 MouseRight");
				Assert.Equal(0, Harness.Colors(form)["MouseButtonRight"] & 1);
			}
		}

		[Fact]
		public void AttachAndDetach_UpdateTheStatusAndTheActions()
		{
			using (MainForm form = Harness.Start())
			{
				Harness.Click(form, "FileMenu", "FileNewMenu", "5276");
				SpeechMikeControlClass device = Harness.Device(form);
				// Upload stays disabled until a device is attached.
				Assert.False(Harness.Item(form, "ToolUploadSettings").Enabled);

				device.HandleLine("attach 9 5276 265");
				Assert.Equal("Push-button Hand-held Pro Plus (LFH 5276, firmware 01.09)", Harness.StatusText(form));
				Assert.True(Harness.Item(form, "ToolUploadSettings").Enabled);
				Assert.True(Harness.Item(form, "ActionMenu", "ActionDownloadSettings").Enabled);

				device.HandleLine("detach 9");
				Assert.Equal("no device", Harness.StatusText(form));
				Assert.False(Harness.Item(form, "ToolUploadSettings").Enabled);

				// Deleting 2320 from the shared catalogue makes its attach show the UNKNOWN_DEVICE
				// message. The finally block reloads the catalogue so that later tests see 2320
				// again.
				Globals.DeviceConfiguration.Device.FindByLFH(2320).Delete();
				try
				{
					List<string> texts = Harness.Answer(DialogResult.OK, delegate { device.HandleLine("attach 10 2320 265"); });
					Assert.Contains(Globals.GetString("UNKNOWN_DEVICE", 2320), texts[0]);
				}
				finally
				{
					Harness.Call(typeof(Globals), "LoadConfig");
				}
			}
		}

		[Fact]
		public void ViewSettings_AreSavedOnCloseAndRestored()
		{
			using (MainForm form = Harness.Start())
			{
				// Each View item toggles its setting: tool bar and status bar are hidden, and the
				// event list falls back to text only.
				Harness.Click(form, "ViewMenu", "ViewToolbar");
				Harness.Click(form, "ViewMenu", "ViewStatusbar");
				Harness.Click(form, "ViewMenu", "ViewEventId");
				Assert.False(Harness.Item(form, "ToolOpen").Owner.Visible, "toolbar");
				Assert.False(Harness.Get<Control>(form, "UStatusBar").Visible, "statusbar");
				Assert.Equal(ValueListDisplayStyle.DisplayText, Harness.Get<UltraGrid>(form, "ButtonEditGrid").DisplayLayout.ValueLists["EventIdList"].DisplayStyle);

				Splitter splitter = Harness.Get<Splitter>(form, "PictureGridSplitter");
				int total = Harness.Get<Control>(form, "DevicePicturePanel").Width + Harness.Get<Control>(form, "DeviceEventPanel").Width;
				Harness.Click(form, "SplitterMenu", "Splitter25_75");
				// The 25/75 entry puts the splitter at a quarter of both panels' widths together;
				// with a total of 800 that is 200.
				Assert.Equal(total / 4, splitter.SplitPosition);

				Harness.Call(form, "AddRecentFile", "/tmp/view.smc");
				// Closing the form saves the view settings and the recent files to the registry.
				form.Close();
			}
			using (MainForm form = Harness.Open(null))
			{
				Assert.False(Harness.Item(form, "ToolOpen").Owner.Visible, "toolbar restored");
				Assert.False(Harness.Get<Control>(form, "UStatusBar").Visible, "statusbar restored");
				Assert.Equal(ValueListDisplayStyle.DisplayText, Harness.Get<UltraGrid>(form, "ButtonEditGrid").DisplayLayout.ValueLists["EventIdList"].DisplayStyle);
				Assert.Equal("&1 /tmp/view.smc", Harness.Item(form, "FileMenu", "/tmp/view.smc").Text);
			}
		}

		[Fact]
		public void SimpleMode_WritesTheMouseButtonEvents()
		{
			string file = Path.Combine(Path.GetTempPath(), "job14.smc");
			using (MainForm form = Harness.Start())
			{
				Harness.Click(form, "FileMenu", "FileNewMenu", "5270");
				// The events picked here are saved to job14.smc before the mode switch, so that
				// file fits neither mouse radio below.
				Harness.Pick(form, "MouseButtonLeft", "EventId", "Play");
				Harness.Pick(form, "ButtonUnderneath2", "EventId", "Record");
				Harness.Set(form, "_FileName", file);
				Harness.Click(form, "ToolSave");
				// Simple mode hides the event grid and shows the mouse options. The menu entry
				// then offers the way back to normal mode.
				Harness.Click(form, "SwitchMode");
				Assert.False(Harness.Get<Control>(form, "DeviceEventPanel").Visible);
				Assert.True(Harness.Get<Control>(form, "MouseOptionsGroup").Visible);
				Assert.Equal(Globals.GetString("MODE_CAPTION_NORMAL"), Harness.Item(form, "SwitchMode").Text);

				// Left-handed with the left mouse button at the bottom swaps the two mouse buttons
				// and gives ButtonUnderneath2 the left-button event.
				Harness.Get<RadioButton>(form, "LeftHandedRadio").Checked = true;
				Harness.Get<RadioButton>(form, "LeftMouseBottomButtonRadio").Checked = true;
				Assert.Equal("MouseButtonRight", Harness.Button(form, "MouseButtonLeft").EventId);
				Assert.Equal("MouseButtonLeft", Harness.Button(form, "MouseButtonRight").EventId);
				Assert.Equal("MouseButtonLeft", Harness.Button(form, "ButtonUnderneath2").EventId);

				// a file that fits neither radio keeps its events
				Harness.Call(form, "AddRecentFile", file);
				Harness.Click(form, DialogResult.Yes, "FileMenu", file);
				Assert.Equal("Play", Harness.Button(form, "MouseButtonLeft").EventId);
				Assert.Equal("MouseButtonRight", Harness.Button(form, "MouseButtonRight").EventId);
				Assert.Equal("Record", Harness.Button(form, "ButtonUnderneath2").EventId);

				// A foot-control document goes back to normal mode and disables the mode switch.
				Harness.Click(form, DialogResult.Yes, "FileMenu", "FileNewMenu", "2320");
				Assert.True(Harness.Get<Control>(form, "DeviceEventPanel").Visible);
				Assert.False(Harness.Item(form, "SwitchMode").Enabled);
			}

			// a foot control at the start keeps normal mode, whatever mode the last run ended in
			string devices = Path.GetTempFileName();
			File.WriteAllText(devices, "attach 1 6220 265");
			// This is the key under which the view settings are saved. Forcing NormalMode to 0
			// shows that an attached 6220 at start still opens in normal mode.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Zentevik Speech Processing Dictation Systems\Device Configuration"))
				key.SetValue("NormalMode", 0);
			using (MainForm form = Harness.Open(devices))
			{
				Assert.Equal(6220, Harness.Document(form).Device[0].LFH);
				Assert.True(Harness.Get<Control>(form, "DeviceEventPanel").Visible);
			}
		}

		[Fact]
		public void Help_ShowsTopicsAndAbout()
		{
			using (MainForm form = Harness.Start())
			{
				Harness.Click(form, "HelpMenu", "HelpHelpTopics");
				// Help Topics must show no dialog. About shows exactly one, whose title is About.
				Assert.Equal(new string[] { "About" }, Harness.Click(form, DialogResult.OK, "HelpMenu", "HelpAbout"));
			}
		}

		[Fact]
		public void IniSettings_TurnTheTraceLogOn()
		{
			string ini = Globals.MakePath("DeviceConfiguration.ini");
			string shipped = File.ReadAllText(ini);
			// The shipped ini file is overwritten with both trace switches on and restored in the
			// finally block. Trace.Init runs again afterwards so later tests use the shipped
			// settings.
			File.WriteAllText(ini, "[DeviceConfiguration.exe]\nEnableTrace=1\nEnableFunctionTrace=1\n");
			try
			{
				Trace.Init();
				// Function tracing logs the calling method's signature, here this test, into a
				// file under the local application data folder.
				Trace.Function();
				Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Trace.FileName);
				Assert.Contains("<FUNC> : Void IniSettings_TurnTheTraceLogOn()", File.ReadAllText(Trace.FileName));
				// Error messages name the trace log file so the user can find it.
				List<string> texts = Harness.Answer(DialogResult.OK, delegate { Globals.ShowErrorMessage(new IOException("disk full")); });
				Assert.Contains(Trace.FileName, texts[0]);
			}
			finally
			{
				File.WriteAllText(ini, shipped);
				Trace.Init();
			}
		}

		[Fact]
		public void FilesBesideTheProgram_ReplaceTheEmbeddedOnes()
		{
			string config = Globals.MakePath("DeviceConfiguration.config");
			string bitmap = Globals.MakePath("Beside.bmp");
			// A 3 by 5 bitmap beside the program has a height of 5, which tells it apart from any
			// embedded one of the same name.
			using (Bitmap beside = new Bitmap(3, 5))
				beside.Save(bitmap);
			Assert.Equal(5, Globals.LoadBitmap("Beside.bmp").Height);

			using (StreamReader embedded = new StreamReader(typeof(Globals).Assembly.GetManifestResourceStream("DeviceConfiguration.Resource.DeviceConfiguration.config")))
				File.WriteAllText(config, embedded.ReadToEnd().Replace("<Name>Slider Hand-held</Name>", "<Name>Beside</Name>"));
			try
			{
				Harness.Call(typeof(Globals), "LoadConfig");
				Assert.Equal("Beside", Globals.DeviceConfiguration.Device.FindByLFH(5260).Name);
			}
			finally
			{
				// Both files are deleted and the catalogue is reloaded, so later tests get the
				// embedded configuration again.
				File.Delete(config);
				File.Delete(bitmap);
				Harness.Call(typeof(Globals), "LoadConfig");
			}
		}
	}
}
