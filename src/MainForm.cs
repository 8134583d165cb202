/*
 * Implements the main window of a device configuration editor. It keeps one selected device's
 * button-to-event mapping and option values in the EditorDS dataset and shows them in a grid, a
 * device picture and option controls. It moves them between that dataset, .smc XML files and
 * connected devices through a SpeechMikeControlClass object. SelectDevice copies catalogue rows
 * from Globals.DeviceConfiguration into EditorDS; file, download and reset paths overwrite them,
 * FillDeviceSettingsUI copies them into the controls, and AcceptChanges marks them clean so
 * CanClose can ask before discarding edits. Device connect, disconnect and button events rebuild
 * _ConnectedDevices and drive EnableControls, and both device events and a thread-local mouse hook
 * highlight picture buttons. View state, mode and recent files are read from the current user's
 * registry in Init and written back in MainForm_Closed.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using PIA.SpMikeCtrl;
using Microsoft.Win32;

namespace DeviceConfiguration
{
	public partial class MainForm : FormBase
	{
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager UToolbarMgr;
		private System.Windows.Forms.Panel FormBase_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormBase_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormBase_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormBase_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormBase_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.ImageList ToolImageList;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar UStatusBar;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.Windows.Forms.Panel DevicePicturePanel;
		private System.Windows.Forms.Panel DeviceOptionsPanel;
		private System.Windows.Forms.GroupBox ScrollWheelOptionsGroup;
		private System.Windows.Forms.GroupBox TrackballOptionsGroup;
		private System.Windows.Forms.GroupBox ButtonClickSuppressionOptionsGroup;
		private System.Windows.Forms.GroupBox PowerModeOptionsGroup;
		private System.Windows.Forms.GroupBox LockDeviceOptionsGroup;
		private System.Windows.Forms.CheckBox EnableScrollWheelCheck;
		private System.Windows.Forms.CheckBox EnableScrollWheelVolumeCheck;
		private System.Windows.Forms.CheckBox EnableTrackballCheck;
		private System.Windows.Forms.CheckBox EnableButtonClickSuppressionCheck;
		private System.Windows.Forms.CheckBox LockDeviceCheck;
		private System.Windows.Forms.RadioButton StandardPowerModeRadio;
		private System.Windows.Forms.RadioButton LowPowerModeRadio;
		private System.Windows.Forms.Panel ResizeContentPanel;
		private System.Windows.Forms.Splitter PictureGridSplitter;
		private System.Windows.Forms.Panel DeviceEventPanel;
		/// <summary>
		/// Working copy of the one device being edited: SelectDevice fills it from the catalogue,
		/// the grid binds to its ButtonConfiguration table, the option handlers write into
		/// DeviceConfiguration[0], and its HasChanges state is what CanClose checks.
		/// </summary>
		private DeviceConfigDS EditorDS;
		private Infragistics.Win.UltraWinGrid.UltraGrid ButtonEditGrid;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.OpenFileDialog OpenFileDlg;
		private System.Windows.Forms.SaveFileDialog SaveFileDlg;
		private System.Windows.Forms.Label SelectedDeviceLbl;
		private System.Windows.Forms.TextBox SelectedDeviceTxt;
		private System.Windows.Forms.GroupBox TrackballSpeedGroup;
		private System.Windows.Forms.Label TrackballSpeedSlowLbl;
		private System.Windows.Forms.TrackBar TrackballSpeedControl;
		private System.Windows.Forms.Label TrackballSpeedFastLbl;
		private DevicePictureControl DevicePicture;
		private System.Windows.Forms.GroupBox TroubleshooterGroup;
		private System.Windows.Forms.Label TroubleshooterInfoLbl;
		private System.Windows.Forms.Button ResetBtn;
		private System.Windows.Forms.GroupBox BottomButtonOptionsGroup;
		private System.Windows.Forms.RadioButton RightMouseBottomButtonRadio;
		private System.Windows.Forms.RadioButton LeftMouseBottomButtonRadio;
		private System.Windows.Forms.GroupBox MouseOptionsGroup;
		private System.Windows.Forms.RadioButton LeftHandedRadio;
		private System.Windows.Forms.RadioButton RightHandedRadio;
		private System.Windows.Forms.PictureBox SimpleMousePicture;
		private System.Windows.Forms.PictureBox pcMouse;
		/// <summary>
		/// SwitchMode toggles it between NormalMode and SimpleMode; MainForm_Closed stores it as
		/// the NormalMode registry value, 1 for NormalMode and 0 otherwise.
		/// </summary>
		private AppMode CurrAppMode;
		/// <summary>
		/// Set by Init when the stored mode was simple; MainForm_Load reads it once, after the
		/// first device is loaded, to decide whether to call SwitchMode.
		/// </summary>
		private bool ShouldSwitchModeOnStartup;
		private System.Windows.Forms.GroupBox ScanModeGroup;
		private System.Windows.Forms.RadioButton ScanModeEventRadio;
		private System.Windows.Forms.RadioButton ScanModeKeyboardRadio;
		/// <summary>
		/// Vertical pixels left between option group boxes when SwitchMode restacks them.
		/// </summary>
		private const int GapBetweenGroupboxes = 8;
		/// <summary>
		/// Width the event grid panel had before SwitchMode hid it; -1 until the first switch to
		/// simple mode, then added back to the form width and minimum width when switching back.
		/// </summary>
		private int OldDevEventPanelWidth = -1;
		/// <summary>
		/// Holds boxed int LFH values, so Contains with an int LFH matches by value; only these
		/// devices get the MapBarcode column and an enabled scan mode group.
		/// </summary>
		private ArrayList BarcodedDevices = new System.Collections.ArrayList();
		/// <summary>
		/// Recomputed by RefreshDeviceInfoList from connected firmware versions; EnableControls
		/// enables the trackball speed group only while it is true. It keeps its last value when no
		/// device is connected.
		/// </summary>
		private bool EnableTrackballSensitivity = true;

		/// <summary>
		/// Most recent first, capped at four entries by AddRecentFile, and persisted as the
		/// RecentFiles registry value.
		/// </summary>
		private StringCollection _RecentFiles = new StringCollection();
		/// <summary>
		/// ButtonId that HighlightButton last marked on the picture, kept so that highlight can be
		/// cleared before the next one; null when nothing is marked.
		/// </summary>
		private string _PrevSelectedButtonId;
		/// <summary>
		/// Catalogue row of the device being edited, taken from Globals.DeviceConfiguration by
		/// SelectDevice; null until a device is selected, and most of EnableControls keys off that
		/// null.
		/// </summary>
		private DeviceConfigDS.DeviceRow _SelectedDevice;
		/// <summary>
		/// Path the document was last opened from or saved to; null for a new or downloaded
		/// configuration, which makes FileSave fall through to FileSaveAs.
		/// </summary>
		private string _FileName;

		/// <summary>
		/// Translates raw device button events into the EventId strings stored in
		/// ButtonConfiguration rows. SpMikeCtrl_SPMEventButton takes the first entry whose
		/// PressEvent or ReleaseEvent matches, so two entries may share an EventId, as both Play
		/// entries do, letting either source highlight the same buttons.
		/// </summary>
		private readonly EventMapper[] _EventMapList = new EventMapper[] 
		{
			new EventMapper("Record", spmControlDeviceEvent.spmEvent_DeviceButtonFunction1Pressed,
									  spmControlDeviceEvent.spmEvent_DeviceButtonFunction1Released),
			new EventMapper("Stop", spmControlDeviceEvent.spmEvent_DeviceButtonStopPressed,
									spmControlDeviceEvent.spmEvent_DeviceButtonStopReleased),
			new EventMapper("Play", spmControlDeviceEvent.spmEvent_DeviceButtonPlayPressed,
									spmControlDeviceEvent.spmEvent_DeviceButtonPlayReleased),
			new EventMapper("Play", spmControlDeviceEvent.spmEvent_FootControlButtonMiddlePressed,
				spmControlDeviceEvent.spmEvent_FootControlButtonMiddleReleased),
			new EventMapper("FastForward", spmControlDeviceEvent.spmEvent_DeviceButtonFastForwardPressed,
				spmControlDeviceEvent.spmEvent_DeviceButtonFastForwardReleased),
			new EventMapper("FastRewind", spmControlDeviceEvent.spmEvent_DeviceButtonRewindPressed,
				spmControlDeviceEvent.spmEvent_DeviceButtonRewindReleased),
			new EventMapper("EOL", spmControlDeviceEvent.spmEvent_DeviceButtonEOLPressed,
				spmControlDeviceEvent.spmEvent_DeviceButtonEOLReleased),
			new EventMapper("Insert", spmControlDeviceEvent.spmEvent_DeviceButtonInPressed,
				spmControlDeviceEvent.spmEvent_DeviceButtonInReleased),
			new EventMapper("Instruction", spmControlDeviceEvent.spmEvent_DeviceButtonFunction2Pressed,
				spmControlDeviceEvent.spmEvent_DeviceButtonFunction2Released),
			new EventMapper("Command", spmControlDeviceEvent.spmEvent_DeviceButtonStatusPressed,
				spmControlDeviceEvent.spmEvent_DeviceButtonStatusReleased),
			new EventMapper("Function1", spmControlDeviceEvent.spmEvent_FootControlButton1Pressed,
				spmControlDeviceEvent.spmEvent_FootControlButton1Released),
			new EventMapper("Function2", spmControlDeviceEvent.spmEvent_FootControlButton2Pressed,
				spmControlDeviceEvent.spmEvent_FootControlButton2Released),
			new EventMapper("Function3", spmControlDeviceEvent.spmEvent_FootControlButton3Pressed,
				spmControlDeviceEvent.spmEvent_FootControlButton3Released),
			new EventMapper("Function4", spmControlDeviceEvent.spmEvent_FootControlButton4Pressed,
				spmControlDeviceEvent.spmEvent_FootControlButton4Released),
		};

		// The LFH values of devices the user can edit with this application.
		private enum DeviceType
		{
			SpeechMike2,
			FootControl,
			/// <summary>
			/// Returned by GetDeviceType for every LFH outside its two case lists;
			/// RefreshDeviceInfoList drops devices of this type from _ConnectedDevices.
			/// </summary>
			Other
		};

		/// <summary>
		/// InitializeComponent must run before Init, because Init reads the grid value lists, the
		/// toolbar tools and the picture panel that the designer code creates.
		/// </summary>
		public MainForm()
		{
			Trace.Function();

			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			Init();
		}
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The mouse hook calls into this form, so it is removed with it.
				UnhookWindowsHookEx(hHook);
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MenuBar");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool40 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool43 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popuptMenuTool14 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ActionMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popuptMenuTool15 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("StandardToolBar");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool46 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolNewMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolOpen");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolSave");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolDownloadSettings");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolUploadSettings");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFootControl = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolFootControlMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSwitchMode = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchMode");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool40_Base = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileNewMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpen");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSave");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSaveAs");
			Infragistics.Win.UltraWinToolbars.ListTool listTool3 = new Infragistics.Win.UltraWinToolbars.ListTool("FileRecentFiles");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpen");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSave");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40_5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSaveAs");
			Infragistics.Win.UltraWinToolbars.ListTool listTool40_3 = new Infragistics.Win.UltraWinToolbars.ListTool("FileRecentFiles");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40_6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool43_Base = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool41 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewToolbar", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool42 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewStatusbar", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool vBarCodeButtonId = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewButtonId", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool vBarCodeEventId = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewEventId", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool15_Base = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolHelpTopics = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpHelpTopics");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolHelpAbout = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpAbout");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpHelpTopics");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpAbout");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool14_Base = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ActionMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14_7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ActionDownloadSettings");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14_9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ActionUploadSettings");
			Infragistics.Win.UltraWinToolbars.ListTool listTool14_6 = new Infragistics.Win.UltraWinToolbars.ListTool("DownloadFootControlList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14_13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ActionUploadFootControlSettings");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14_16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ActionUploadSettings");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolOpen");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolSave");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolUploadSettings");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool19 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SplitterMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Splitter25_75");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Splitter50_50");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Splitter75_25");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Splitter25_75");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Splitter50_50");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Splitter75_25");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool26 = new Infragistics.Win.UltraWinToolbars.LabelTool("ToolSelectedDeviceLabel");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool27 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewButtonId", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool28 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewEventId", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool46_Base = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileNewMenu");
			Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ListTool listTool46_2 = new Infragistics.Win.UltraWinToolbars.ListTool("FileNewMenuTypeList");
			Infragistics.Win.UltraWinToolbars.ListTool listTool30 = new Infragistics.Win.UltraWinToolbars.ListTool("FileNewMenuTypeList");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool31 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolNewMenu");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ListTool listTool46_1 = new Infragistics.Win.UltraWinToolbars.ListTool("FileNewMenuTypeList");
			Infragistics.Win.UltraWinToolbars.TextBoxTool buttonTool18_1 = new Infragistics.Win.UltraWinToolbars.TextBoxTool("ToolSelectedDeviceText");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool41_1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewToolbar", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool42_1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewStatusbar", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileNewFromDownload");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14_8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ActionDownloadSettings");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolDownloadSettings");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14_15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ActionDownloadFootControlSettings");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14_11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ActionUploadFootControlSettings");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolDownloadFootControlSettings");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolUploadFootControlSettings");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFootControl1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolFootControlMenu");
			Infragistics.Win.UltraWinToolbars.ListTool listToolDownloadFootControl = new Infragistics.Win.UltraWinToolbars.ListTool("DownloadFootControlList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolUploadFootControlSettings = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolUploadFootControlSettings");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSwitchMode_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchMode");
			Infragistics.Win.UltraWinToolbars.ListTool listToolDownloadFootControl_6 = new Infragistics.Win.UltraWinToolbars.ListTool("DownloadFootControlList");
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ButtonConfiguration", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LFH");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ButtonId", -1, 22411938);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EventId", -1, 22412297);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MapBarcode");
			Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(22411938);
			Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(22412297);
			Infragistics.Win.ValueList valueList3 = new Infragistics.Win.ValueList(22383344);
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			this.UToolbarMgr = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.ToolImageList = new System.Windows.Forms.ImageList(this.components);
			this.PictureGridSplitter = new System.Windows.Forms.Splitter();
			this.FormBase_Fill_Panel = new System.Windows.Forms.Panel();
			this.SelectedDeviceTxt = new System.Windows.Forms.TextBox();
			this.SelectedDeviceLbl = new System.Windows.Forms.Label();
			this.ResizeContentPanel = new System.Windows.Forms.Panel();
			this.DevicePicturePanel = new System.Windows.Forms.Panel();
			this.DeviceEventPanel = new System.Windows.Forms.Panel();
			this.ButtonEditGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.EditorDS = new DeviceConfigDS();
			this.DeviceOptionsPanel = new System.Windows.Forms.Panel();
			this.ScanModeGroup = new System.Windows.Forms.GroupBox();
			this.ScanModeEventRadio = new System.Windows.Forms.RadioButton();
			this.ScanModeKeyboardRadio = new System.Windows.Forms.RadioButton();
			this.BottomButtonOptionsGroup = new System.Windows.Forms.GroupBox();
			this.RightMouseBottomButtonRadio = new System.Windows.Forms.RadioButton();
			this.LeftMouseBottomButtonRadio = new System.Windows.Forms.RadioButton();
			this.MouseOptionsGroup = new System.Windows.Forms.GroupBox();
			this.pcMouse = new System.Windows.Forms.PictureBox();
			this.SimpleMousePicture = new System.Windows.Forms.PictureBox();
			this.LeftHandedRadio = new System.Windows.Forms.RadioButton();
			this.RightHandedRadio = new System.Windows.Forms.RadioButton();
			this.TroubleshooterGroup = new System.Windows.Forms.GroupBox();
			this.TroubleshooterInfoLbl = new System.Windows.Forms.Label();
			this.ResetBtn = new System.Windows.Forms.Button();
			this.TrackballSpeedGroup = new System.Windows.Forms.GroupBox();
			this.TrackballSpeedSlowLbl = new System.Windows.Forms.Label();
			this.TrackballSpeedControl = new System.Windows.Forms.TrackBar();
			this.TrackballSpeedFastLbl = new System.Windows.Forms.Label();
			this.ScrollWheelOptionsGroup = new System.Windows.Forms.GroupBox();
			this.EnableScrollWheelCheck = new System.Windows.Forms.CheckBox();
			this.EnableScrollWheelVolumeCheck = new System.Windows.Forms.CheckBox();
			this.TrackballOptionsGroup = new System.Windows.Forms.GroupBox();
			this.EnableTrackballCheck = new System.Windows.Forms.CheckBox();
			this.ButtonClickSuppressionOptionsGroup = new System.Windows.Forms.GroupBox();
			this.EnableButtonClickSuppressionCheck = new System.Windows.Forms.CheckBox();
			this.PowerModeOptionsGroup = new System.Windows.Forms.GroupBox();
			this.StandardPowerModeRadio = new System.Windows.Forms.RadioButton();
			this.LowPowerModeRadio = new System.Windows.Forms.RadioButton();
			this.LockDeviceOptionsGroup = new System.Windows.Forms.GroupBox();
			this.LockDeviceCheck = new System.Windows.Forms.CheckBox();
			this._FormBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._FormBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._FormBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._FormBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.UStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this.OpenFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.SaveFileDlg = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.UToolbarMgr)).BeginInit();
			this.FormBase_Fill_Panel.SuspendLayout();
			this.ResizeContentPanel.SuspendLayout();
			this.DeviceEventPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ButtonEditGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EditorDS)).BeginInit();
			this.DeviceOptionsPanel.SuspendLayout();
			this.ScanModeGroup.SuspendLayout();
			this.BottomButtonOptionsGroup.SuspendLayout();
			this.MouseOptionsGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pcMouse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SimpleMousePicture)).BeginInit();
			this.TroubleshooterGroup.SuspendLayout();
			this.TrackballSpeedGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TrackballSpeedControl)).BeginInit();
			this.ScrollWheelOptionsGroup.SuspendLayout();
			this.TrackballOptionsGroup.SuspendLayout();
			this.ButtonClickSuppressionOptionsGroup.SuspendLayout();
			this.PowerModeOptionsGroup.SuspendLayout();
			this.LockDeviceOptionsGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// UToolbarMgr
			// 
			this.UToolbarMgr.AlwaysShowFullMenus = true;
			this.UToolbarMgr.DockWithinContainer = this;
			this.UToolbarMgr.ImageListSmall = this.ToolImageList;
			this.UToolbarMgr.LockToolbars = true;
			this.UToolbarMgr.ShowFullMenusDelay = 500;
			this.UToolbarMgr.ShowMenuShadows = Infragistics.Win.DefaultableBoolean.False;
			this.UToolbarMgr.ShowQuickCustomizeButton = false;
			this.UToolbarMgr.ShowShortcutsInToolTips = true;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.IsMainMenuBar = true;
			ultraToolbar1.Text = "MenuBar";
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool40,
            popupMenuTool43,
            popuptMenuTool14,
            popuptMenuTool15});
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 1;
			ultraToolbar2.Text = "StandardToolBar";
			buttonTool49.InstanceProps.IsFirstInGroup = true;
			ultraToolbar2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool46,
            buttonTool33,
            buttonTool36,
            buttonTool49,
            buttonTool51,
            popupMenuToolFootControl,
            buttonToolSwitchMode});
			this.UToolbarMgr.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
			this.UToolbarMgr.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this.UToolbarMgr.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			this.UToolbarMgr.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			appearance1.Image = 0;
			popupMenuTool40_Base.SharedProps.AppearancesSmall.Appearance = appearance1;
			popupMenuTool40_Base.SharedProps.Caption = "&File";
			popupMenuTool40_Base.SharedProps.Category = "File";
			listTool3.InstanceProps.IsFirstInGroup = true;
			buttonTool7.InstanceProps.IsFirstInGroup = true;
			popupMenuTool40_Base.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            buttonTool2,
            buttonTool4,
            buttonTool5,
            listTool3,
            buttonTool7});
			appearance3.Image = 1;
			buttonTool40_2.SharedProps.AppearancesSmall.Appearance = appearance3;
			buttonTool40_2.SharedProps.Caption = "&Open...";
			buttonTool40_2.SharedProps.Category = "File";
			buttonTool40_2.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			appearance4.Image = 2;
			buttonTool40_4.SharedProps.AppearancesSmall.Appearance = appearance4;
			buttonTool40_4.SharedProps.Caption = "&Save";
			buttonTool40_4.SharedProps.Category = "File";
			buttonTool40_4.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			buttonTool40_5.SharedProps.Caption = "Save &As...";
			buttonTool40_5.SharedProps.Category = "File";
			buttonTool40_5.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
			listTool40_3.DisplayCheckmark = false;
			listTool40_3.SharedProps.Caption = "Recent Files";
			listTool40_3.SharedProps.Category = "File";
			buttonTool40_6.SharedProps.Caption = "E&xit";
			buttonTool40_6.SharedProps.Category = "File";
			popupMenuTool43_Base.SharedProps.Caption = "&View";
			popupMenuTool43_Base.SharedProps.Category = "View";
			stateButtonTool41.Checked = true;
			stateButtonTool41.InstanceProps.IsFirstInGroup = true;
			stateButtonTool41.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			stateButtonTool42.Checked = true;
			stateButtonTool42.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			vBarCodeButtonId.InstanceProps.IsFirstInGroup = true;
			vBarCodeButtonId.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			vBarCodeEventId.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			popupMenuTool43_Base.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool41,
            stateButtonTool42,
            vBarCodeButtonId,
            vBarCodeEventId});
			popupMenuTool15_Base.SharedProps.Caption = "&Help";
			popupMenuTool15_Base.SharedProps.Category = "Help";
			popupMenuTool15_Base.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolHelpTopics,
            buttonToolHelpAbout});
			buttonTool15_2.SharedProps.Caption = "&Help Topics";
			buttonTool15_2.SharedProps.Category = "Help";
			buttonTool15_2.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F1;
			buttonTool15_3.SharedProps.Caption = "&About...";
			buttonTool15_3.SharedProps.Category = "Help";
			popupMenuTool14_Base.SharedProps.Caption = "&Action";
			popupMenuTool14_Base.SharedProps.Category = "Action";
			popupMenuTool14_Base.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool14_7,
            buttonTool14_9,
            listTool14_6,
            buttonTool14_13});
			buttonTool14_16.SharedProps.Caption = "&Upload Settings to SpeechMike Device";
			buttonTool14_16.SharedProps.Category = "Action";
			buttonTool14_16.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			appearance5.Image = 1;
			buttonTool16.SharedProps.AppearancesSmall.Appearance = appearance5;
			buttonTool16.SharedProps.Caption = "Open";
			buttonTool16.SharedProps.Category = "Tool";
			buttonTool16.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			buttonTool16.SharedProps.ToolTipText = "Open file";
			appearance6.Image = 2;
			buttonTool17.SharedProps.AppearancesSmall.Appearance = appearance6;
			buttonTool17.SharedProps.Caption = "Save";
			buttonTool17.SharedProps.Category = "Tool";
			buttonTool17.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			buttonTool17.SharedProps.ToolTipText = "Save file";
			buttonTool18.SharedProps.Caption = "Upload Settings";
			buttonTool18.SharedProps.Category = "Tool";
			buttonTool18.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool18.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			buttonTool18.SharedProps.ToolTipText = "Upload settings to connected SpeechMike device";
			popupMenuTool19.SharedProps.Caption = "SplitterMenu";
			popupMenuTool19.SharedProps.Category = "Splitter";
			popupMenuTool19.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool20,
            buttonTool21,
            buttonTool22});
			buttonTool23.SharedProps.Caption = "&25 / 75";
			buttonTool23.SharedProps.Category = "Splitter";
			buttonTool24.SharedProps.Caption = "&50 / 50";
			buttonTool24.SharedProps.Category = "Splitter";
			buttonTool25.SharedProps.Caption = "&75 / 25";
			buttonTool25.SharedProps.Category = "Splitter";
			labelTool26.SharedProps.Caption = "Selected Device:";
			labelTool26.SharedProps.Category = "Tool";
			labelTool26.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			stateButtonTool27.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			stateButtonTool27.SharedProps.Caption = "&Button Identifiers";
			stateButtonTool27.SharedProps.Category = "View";
			stateButtonTool28.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			stateButtonTool28.SharedProps.Caption = "&Event Identifiers";
			stateButtonTool28.SharedProps.Category = "View";
			popupMenuTool46_Base.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
			popupMenuTool46_Base.Settings.PopupStyle = Infragistics.Win.UltraWinToolbars.PopupStyle.Menu;
			appearance40.Image = 0;
			popupMenuTool46_Base.SharedProps.AppearancesSmall.Appearance = appearance40;
			popupMenuTool46_Base.SharedProps.Caption = "&New";
			popupMenuTool46_Base.SharedProps.Category = "File";
			listTool46_2.InstanceProps.IsFirstInGroup = true;
			popupMenuTool46_Base.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            listTool46_2});
			listTool30.DisplayCheckmark = false;
			listTool30.SharedProps.Caption = "NewMenuTypeList";
			listTool30.SharedProps.Category = "File";
			popupMenuTool31.InstanceProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			popupMenuTool31.Settings.PopupStyle = Infragistics.Win.UltraWinToolbars.PopupStyle.Menu;
			popupMenuTool31.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			appearance7.Image = 0;
			popupMenuTool31.SharedProps.AppearancesSmall.Appearance = appearance7;
			popupMenuTool31.SharedProps.Caption = "New";
			popupMenuTool31.SharedProps.Category = "Tool";
			listTool46_1.InstanceProps.IsFirstInGroup = true;
			popupMenuTool31.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            listTool46_1});
			appearance8.ForeColorDisabled = System.Drawing.SystemColors.ControlText;
			buttonTool18_1.EditAppearance = appearance8;
			buttonTool18_1.SharedProps.Category = "Tool";
			buttonTool18_1.SharedProps.Enabled = false;
			stateButtonTool41_1.Checked = true;
			stateButtonTool41_1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			stateButtonTool41_1.SharedProps.Caption = "&Toolbar";
			stateButtonTool41_1.SharedProps.Category = "View";
			stateButtonTool42_1.Checked = true;
			stateButtonTool42_1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			stateButtonTool42_1.SharedProps.Caption = "&Statusbar";
			stateButtonTool42_1.SharedProps.Category = "View";
			buttonTool8.SharedProps.Caption = "Download Settings from SpeechMike Device";
			buttonTool8.SharedProps.Category = "File";
			buttonTool14_8.SharedProps.Caption = "&Download Settings from SpeechMike Device";
			buttonTool14_8.SharedProps.Category = "Action";
			buttonTool14_8.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			buttonTool14_2.SharedProps.Caption = "Download Settings";
			buttonTool14_2.SharedProps.Category = "Tool";
			buttonTool14_2.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool14_2.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			buttonTool14_2.SharedProps.ToolTipText = "Download settings from connected SpeechMike device";
			buttonTool14_15.SharedProps.Caption = "D&ownload FootControl Settings";
			buttonTool14_15.SharedProps.Category = "Action";
			buttonTool14_11.SharedProps.Caption = "U&pload FootControl Settings";
			buttonTool14_11.SharedProps.Category = "Action";
			buttonTool14_3.SharedProps.Caption = "Download Settings";
			buttonTool14_3.SharedProps.Category = "Tool";
			buttonTool14_3.SharedProps.ToolTipText = "Download FootControl settings";
			buttonTool14_4.SharedProps.Caption = "Upload Settings";
			buttonTool14_4.SharedProps.Category = "Tool";
			buttonTool14_4.SharedProps.ToolTipText = "Upload FootControl settings";
			popupMenuToolFootControl1.SharedProps.Caption = "FootControl";
			popupMenuToolFootControl1.SharedProps.Category = "Tool";
			popupMenuToolFootControl1.SharedProps.ToolTipText = "Manage FootControl settings";
			popupMenuToolFootControl1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            listToolDownloadFootControl,
            buttonToolUploadFootControlSettings});
			buttonToolSwitchMode_2.SharedProps.Caption = "Simple Mode";
			buttonToolSwitchMode_2.SharedProps.Category = "Tool";
			buttonToolSwitchMode_2.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonToolSwitchMode_2.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
			buttonToolSwitchMode_2.SharedProps.ToolTipText = "Switch to simple mode";
			listToolDownloadFootControl_6.DisplayCheckmark = false;
			listToolDownloadFootControl_6.SharedProps.Caption = "DownloadFootControlList";
			listToolDownloadFootControl_6.SharedProps.Category = "File";
			this.UToolbarMgr.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			popupMenuTool40_Base,
			buttonTool40_2,
			buttonTool40_4,
			buttonTool40_5,
			listTool40_3,
			buttonTool40_6,
			popupMenuTool43_Base,
			popupMenuTool15_Base,
			buttonTool15_2,
			buttonTool15_3,
			popupMenuTool14_Base,
			buttonTool14_16,
			buttonTool16,
			buttonTool17,
			buttonTool18,
			popupMenuTool19,
			buttonTool23,
			buttonTool24,
			buttonTool25,
			labelTool26,
			stateButtonTool27,
			stateButtonTool28,
			popupMenuTool46_Base,
			listTool30,
			popupMenuTool31,
			buttonTool18_1,
			stateButtonTool41_1,
			stateButtonTool42_1,
			buttonTool8,
			buttonTool14_8,
			buttonTool14_2,
			buttonTool14_15,
			buttonTool14_11,
			buttonTool14_3,
			buttonTool14_4,
			popupMenuToolFootControl1,
			buttonToolSwitchMode_2,
			listToolDownloadFootControl_6});
			this.UToolbarMgr.BeforeDisplayCustomizeDialog += new Infragistics.Win.UltraWinToolbars.BeforeDisplayCustomizeDialogEventHandler(this.UToolbarMgr_BeforeDisplayCustomizeDialog);
			this.UToolbarMgr.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.UToolbarMgr_BeforeToolbarListDropdown);
			this.UToolbarMgr.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.UToolbarMgr_ToolClick);
			// 
			// ToolImageList
			// 
			this.ToolImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ToolImageList.ImageStream")));
			this.ToolImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.ToolImageList.Images.SetKeyName(0, "");
			this.ToolImageList.Images.SetKeyName(1, "");
			this.ToolImageList.Images.SetKeyName(2, "");
			// 
			// PictureGridSplitter
			// 
			this.UToolbarMgr.SetContextMenuUltra(this.PictureGridSplitter, "SplitterMenu");
			this.PictureGridSplitter.Dock = System.Windows.Forms.DockStyle.Right;
			this.PictureGridSplitter.Location = new System.Drawing.Point(192, 0);
			this.PictureGridSplitter.MinExtra = 200;
			this.PictureGridSplitter.MinSize = 150;
			this.PictureGridSplitter.Name = "PictureGridSplitter";
			this.PictureGridSplitter.Size = new System.Drawing.Size(8, 532);
			this.PictureGridSplitter.TabIndex = 1;
			this.PictureGridSplitter.TabStop = false;
			// 
			// FormBase_Fill_Panel
			// 
			this.FormBase_Fill_Panel.Controls.Add(this.SelectedDeviceTxt);
			this.FormBase_Fill_Panel.Controls.Add(this.SelectedDeviceLbl);
			this.FormBase_Fill_Panel.Controls.Add(this.ResizeContentPanel);
			this.FormBase_Fill_Panel.Controls.Add(this.DeviceOptionsPanel);
			this.FormBase_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBase_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FormBase_Fill_Panel.Location = new System.Drawing.Point(0, 46);
			this.FormBase_Fill_Panel.Name = "FormBase_Fill_Panel";
			this.FormBase_Fill_Panel.Size = new System.Drawing.Size(768, 577);
			this.FormBase_Fill_Panel.TabIndex = 0;
			// 
			// SelectedDeviceTxt
			// 
			this.SelectedDeviceTxt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.SelectedDeviceTxt.Location = new System.Drawing.Point(112, 548);
			this.SelectedDeviceTxt.Name = "SelectedDeviceTxt";
			this.SelectedDeviceTxt.ReadOnly = true;
			this.SelectedDeviceTxt.Size = new System.Drawing.Size(400, 20);
			this.SelectedDeviceTxt.TabIndex = 3;
			// 
			// SelectedDeviceLbl
			// 
			this.SelectedDeviceLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.SelectedDeviceLbl.Location = new System.Drawing.Point(8, 548);
			this.SelectedDeviceLbl.Name = "SelectedDeviceLbl";
			this.SelectedDeviceLbl.Size = new System.Drawing.Size(100, 23);
			this.SelectedDeviceLbl.TabIndex = 2;
			this.SelectedDeviceLbl.Text = "Selected device:";
			this.SelectedDeviceLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ResizeContentPanel
			// 
			this.ResizeContentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ResizeContentPanel.Controls.Add(this.DevicePicturePanel);
			this.ResizeContentPanel.Controls.Add(this.PictureGridSplitter);
			this.ResizeContentPanel.Controls.Add(this.DeviceEventPanel);
			this.ResizeContentPanel.Location = new System.Drawing.Point(8, 8);
			this.ResizeContentPanel.Name = "ResizeContentPanel";
			this.ResizeContentPanel.Size = new System.Drawing.Size(504, 532);
			this.ResizeContentPanel.TabIndex = 1;
			// 
			// DevicePicturePanel
			// 
			this.DevicePicturePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.DevicePicturePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DevicePicturePanel.Location = new System.Drawing.Point(0, 0);
			this.DevicePicturePanel.Name = "DevicePicturePanel";
			this.DevicePicturePanel.Size = new System.Drawing.Size(192, 532);
			this.DevicePicturePanel.TabIndex = 0;
			// 
			// DeviceEventPanel
			// 
			this.DeviceEventPanel.BackColor = System.Drawing.SystemColors.Control;
			this.DeviceEventPanel.Controls.Add(this.ButtonEditGrid);
			this.DeviceEventPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.DeviceEventPanel.Location = new System.Drawing.Point(200, 0);
			this.DeviceEventPanel.Name = "DeviceEventPanel";
			this.DeviceEventPanel.Size = new System.Drawing.Size(304, 532);
			this.DeviceEventPanel.TabIndex = 2;
			// 
			// ButtonEditGrid
			// 
			ultraGridColumn3.Hidden = true;
			ultraGridColumn4.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn4.Header.Caption = "Button";
			ultraGridColumn4.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
			ultraGridColumn4.Width = 104;
			ultraGridColumn5.Header.Caption = "Event";
			ultraGridColumn5.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
			ultraGridColumn5.Width = 99;
			ultraGridColumn6.Header.Caption = "Map Barcode";
			ultraGridColumn6.Hidden = true;
			ultraGridColumn6.Width = 55;
			ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6});
			this.ButtonEditGrid.DataMember = "ButtonConfiguration";
			this.ButtonEditGrid.DataSource = this.EditorDS;
			this.ButtonEditGrid.DisplayLayout.AutoFitColumns = true;
			this.ButtonEditGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.ButtonEditGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.ButtonEditGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.ButtonEditGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.ButtonEditGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.ButtonEditGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.ButtonEditGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
			this.ButtonEditGrid.DisplayLayout.Override.MaxSelectedCells = 1;
			this.ButtonEditGrid.DisplayLayout.Override.MaxSelectedRows = 1;
			this.ButtonEditGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.ButtonEditGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControlOnLastCell;
			valueList1.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayTextAndPicture;
			valueList1.Key = "ButtonIdList";
			valueList2.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayTextAndPicture;
			valueList2.Key = "EventIdList";
			valueList3.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayTextAndPicture;
			valueList3.Key = "FootControlEventIdList";
			this.ButtonEditGrid.DisplayLayout.ValueLists.AddRange(new Infragistics.Win.ValueList[] {
            valueList1,
            valueList2,
            valueList3});
			this.ButtonEditGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.ButtonEditGrid.Location = new System.Drawing.Point(32, 24);
			this.ButtonEditGrid.Name = "ButtonEditGrid";
			this.ButtonEditGrid.Size = new System.Drawing.Size(224, 280);
			this.ButtonEditGrid.TabIndex = 0;
			this.ButtonEditGrid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
			this.ButtonEditGrid.AfterRowActivate += new System.EventHandler(this.ButtonEditGrid_AfterRowActivate);
			this.ButtonEditGrid.AfterCellActivate += new System.EventHandler(this.ButtonEditGrid_AfterCellActivate);
			// 
			// EditorDS
			// 
			this.EditorDS.DataSetName = "DeviceConfigDS";
			this.EditorDS.Locale = new System.Globalization.CultureInfo("en-US");
			this.EditorDS.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// DeviceOptionsPanel
			// 
			this.DeviceOptionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.DeviceOptionsPanel.Controls.Add(this.ScanModeGroup);
			this.DeviceOptionsPanel.Controls.Add(this.BottomButtonOptionsGroup);
			this.DeviceOptionsPanel.Controls.Add(this.MouseOptionsGroup);
			this.DeviceOptionsPanel.Controls.Add(this.TroubleshooterGroup);
			this.DeviceOptionsPanel.Controls.Add(this.TrackballSpeedGroup);
			this.DeviceOptionsPanel.Controls.Add(this.ScrollWheelOptionsGroup);
			this.DeviceOptionsPanel.Controls.Add(this.TrackballOptionsGroup);
			this.DeviceOptionsPanel.Controls.Add(this.ButtonClickSuppressionOptionsGroup);
			this.DeviceOptionsPanel.Controls.Add(this.PowerModeOptionsGroup);
			this.DeviceOptionsPanel.Controls.Add(this.LockDeviceOptionsGroup);
			this.DeviceOptionsPanel.Location = new System.Drawing.Point(520, 8);
			this.DeviceOptionsPanel.Name = "DeviceOptionsPanel";
			this.DeviceOptionsPanel.Size = new System.Drawing.Size(240, 576);
			this.DeviceOptionsPanel.TabIndex = 0;
			// 
			// ScanModeGroup
			// 
			this.ScanModeGroup.Controls.Add(this.ScanModeEventRadio);
			this.ScanModeGroup.Controls.Add(this.ScanModeKeyboardRadio);
			this.ScanModeGroup.Location = new System.Drawing.Point(8, 400);
			this.ScanModeGroup.Name = "ScanModeGroup";
			this.ScanModeGroup.Size = new System.Drawing.Size(224, 88);
			this.ScanModeGroup.TabIndex = 9;
			this.ScanModeGroup.TabStop = false;
			this.ScanModeGroup.Text = "Scan mode";
			// 
			// ScanModeEventRadio
			// 
			this.ScanModeEventRadio.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ScanModeEventRadio.Location = new System.Drawing.Point(16, 48);
			this.ScanModeEventRadio.Name = "ScanModeEventRadio";
			this.ScanModeEventRadio.Size = new System.Drawing.Size(192, 32);
			this.ScanModeEventRadio.TabIndex = 1;
			this.ScanModeEventRadio.Text = "Scan to specified fields (barcode event mode)";
			this.ScanModeEventRadio.CheckedChanged += new System.EventHandler(this.ScanModeEventRadio_CheckedChanged);
			// 
			// ScanModeKeyboardRadio
			// 
			this.ScanModeKeyboardRadio.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ScanModeKeyboardRadio.Location = new System.Drawing.Point(16, 16);
			this.ScanModeKeyboardRadio.Name = "ScanModeKeyboardRadio";
			this.ScanModeKeyboardRadio.Size = new System.Drawing.Size(192, 32);
			this.ScanModeKeyboardRadio.TabIndex = 0;
			this.ScanModeKeyboardRadio.Text = "Scan to application focus (keyboard mode)";
			this.ScanModeKeyboardRadio.CheckedChanged += new System.EventHandler(this.ScanModeKeyboardRadio_CheckedChanged);
			// 
			// BottomButtonOptionsGroup
			// 
			this.BottomButtonOptionsGroup.Controls.Add(this.RightMouseBottomButtonRadio);
			this.BottomButtonOptionsGroup.Controls.Add(this.LeftMouseBottomButtonRadio);
			this.BottomButtonOptionsGroup.Location = new System.Drawing.Point(8, 288);
			this.BottomButtonOptionsGroup.Name = "BottomButtonOptionsGroup";
			this.BottomButtonOptionsGroup.Size = new System.Drawing.Size(224, 72);
			this.BottomButtonOptionsGroup.TabIndex = 8;
			this.BottomButtonOptionsGroup.TabStop = false;
			this.BottomButtonOptionsGroup.Text = "Use Bottom Mike Button as";
			this.BottomButtonOptionsGroup.Visible = false;
			// 
			// RightMouseBottomButtonRadio
			// 
			this.RightMouseBottomButtonRadio.Location = new System.Drawing.Point(16, 40);
			this.RightMouseBottomButtonRadio.Name = "RightMouseBottomButtonRadio";
			this.RightMouseBottomButtonRadio.Size = new System.Drawing.Size(200, 24);
			this.RightMouseBottomButtonRadio.TabIndex = 1;
			this.RightMouseBottomButtonRadio.Text = "Right Mouse Button";
			this.RightMouseBottomButtonRadio.CheckedChanged += new System.EventHandler(this.RightMouseBottomButtonRadio_CheckedChanged);
			// 
			// LeftMouseBottomButtonRadio
			// 
			this.LeftMouseBottomButtonRadio.Location = new System.Drawing.Point(16, 16);
			this.LeftMouseBottomButtonRadio.Name = "LeftMouseBottomButtonRadio";
			this.LeftMouseBottomButtonRadio.Size = new System.Drawing.Size(200, 24);
			this.LeftMouseBottomButtonRadio.TabIndex = 0;
			this.LeftMouseBottomButtonRadio.Text = "Left Mouse Button";
			this.LeftMouseBottomButtonRadio.CheckedChanged += new System.EventHandler(this.LeftMouseBottomButtonRadio_CheckedChanged);
			// 
			// MouseOptionsGroup
			// 
			this.MouseOptionsGroup.Controls.Add(this.pcMouse);
			this.MouseOptionsGroup.Controls.Add(this.SimpleMousePicture);
			this.MouseOptionsGroup.Controls.Add(this.LeftHandedRadio);
			this.MouseOptionsGroup.Controls.Add(this.RightHandedRadio);
			this.MouseOptionsGroup.Location = new System.Drawing.Point(8, 208);
			this.MouseOptionsGroup.Name = "MouseOptionsGroup";
			this.MouseOptionsGroup.Size = new System.Drawing.Size(224, 72);
			this.MouseOptionsGroup.TabIndex = 7;
			this.MouseOptionsGroup.TabStop = false;
			this.MouseOptionsGroup.Text = "Mouse";
			this.MouseOptionsGroup.Visible = false;
			this.MouseOptionsGroup.Enter += new System.EventHandler(this.MouseOptionsGroup_Enter);
			// 
			// pcMouse
			// 
			this.pcMouse.Location = new System.Drawing.Point(168, 24);
			this.pcMouse.Name = "pcMouse";
			this.pcMouse.Size = new System.Drawing.Size(32, 32);
			this.pcMouse.TabIndex = 3;
			this.pcMouse.TabStop = false;
			// 
			// SimpleMousePicture
			// 
			this.SimpleMousePicture.Location = new System.Drawing.Point(144, 24);
			this.SimpleMousePicture.Name = "SimpleMousePicture";
			this.SimpleMousePicture.Size = new System.Drawing.Size(32, 32);
			this.SimpleMousePicture.TabIndex = 2;
			this.SimpleMousePicture.TabStop = false;
			// 
			// LeftHandedRadio
			// 
			this.LeftHandedRadio.Location = new System.Drawing.Point(16, 40);
			this.LeftHandedRadio.Name = "LeftHandedRadio";
			this.LeftHandedRadio.Size = new System.Drawing.Size(200, 24);
			this.LeftHandedRadio.TabIndex = 1;
			this.LeftHandedRadio.Text = "Left-handed";
			this.LeftHandedRadio.CheckedChanged += new System.EventHandler(this.LeftHandedRadio_CheckedChanged);
			// 
			// RightHandedRadio
			// 
			this.RightHandedRadio.Location = new System.Drawing.Point(16, 16);
			this.RightHandedRadio.Name = "RightHandedRadio";
			this.RightHandedRadio.Size = new System.Drawing.Size(200, 24);
			this.RightHandedRadio.TabIndex = 0;
			this.RightHandedRadio.Text = "Right-handed";
			this.RightHandedRadio.CheckedChanged += new System.EventHandler(this.RightHandedRadio_CheckedChanged);
			// 
			// TroubleshooterGroup
			// 
			this.TroubleshooterGroup.Controls.Add(this.TroubleshooterInfoLbl);
			this.TroubleshooterGroup.Controls.Add(this.ResetBtn);
			this.TroubleshooterGroup.Location = new System.Drawing.Point(8, 496);
			this.TroubleshooterGroup.Name = "TroubleshooterGroup";
			this.TroubleshooterGroup.Size = new System.Drawing.Size(224, 64);
			this.TroubleshooterGroup.TabIndex = 6;
			this.TroubleshooterGroup.TabStop = false;
			this.TroubleshooterGroup.Text = "Troubleshooter";
			// 
			// TroubleshooterInfoLbl
			// 
			this.TroubleshooterInfoLbl.Location = new System.Drawing.Point(16, 16);
			this.TroubleshooterInfoLbl.Name = "TroubleshooterInfoLbl";
			this.TroubleshooterInfoLbl.Size = new System.Drawing.Size(112, 40);
			this.TroubleshooterInfoLbl.TabIndex = 0;
			this.TroubleshooterInfoLbl.Text = "If your device no longer works correctly click Reset";
			// 
			// ResetBtn
			// 
			this.ResetBtn.Location = new System.Drawing.Point(136, 24);
			this.ResetBtn.Name = "ResetBtn";
			this.ResetBtn.Size = new System.Drawing.Size(75, 23);
			this.ResetBtn.TabIndex = 1;
			this.ResetBtn.Text = "&Reset";
			this.ResetBtn.Click += new System.EventHandler(this.ResetBtn_Click);
			// 
			// TrackballSpeedGroup
			// 
			this.TrackballSpeedGroup.Controls.Add(this.TrackballSpeedSlowLbl);
			this.TrackballSpeedGroup.Controls.Add(this.TrackballSpeedControl);
			this.TrackballSpeedGroup.Controls.Add(this.TrackballSpeedFastLbl);
			this.TrackballSpeedGroup.Location = new System.Drawing.Point(8, 328);
			this.TrackballSpeedGroup.Name = "TrackballSpeedGroup";
			this.TrackballSpeedGroup.Size = new System.Drawing.Size(224, 64);
			this.TrackballSpeedGroup.TabIndex = 5;
			this.TrackballSpeedGroup.TabStop = false;
			this.TrackballSpeedGroup.Text = "Trackball Speed";
			// 
			// TrackballSpeedSlowLbl
			// 
			this.TrackballSpeedSlowLbl.Location = new System.Drawing.Point(16, 16);
			this.TrackballSpeedSlowLbl.Name = "TrackballSpeedSlowLbl";
			this.TrackballSpeedSlowLbl.Size = new System.Drawing.Size(32, 40);
			this.TrackballSpeedSlowLbl.TabIndex = 0;
			this.TrackballSpeedSlowLbl.Text = "slow";
			this.TrackballSpeedSlowLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TrackballSpeedControl
			// 
			this.TrackballSpeedControl.LargeChange = 1;
			this.TrackballSpeedControl.Location = new System.Drawing.Point(48, 16);
			this.TrackballSpeedControl.Maximum = 3;
			this.TrackballSpeedControl.Name = "TrackballSpeedControl";
			this.TrackballSpeedControl.Size = new System.Drawing.Size(128, 45);
			this.TrackballSpeedControl.TabIndex = 1;
			this.TrackballSpeedControl.Scroll += new System.EventHandler(this.TrackballSpeedControl_Scroll);
			// 
			// TrackballSpeedFastLbl
			// 
			this.TrackballSpeedFastLbl.Location = new System.Drawing.Point(176, 16);
			this.TrackballSpeedFastLbl.Name = "TrackballSpeedFastLbl";
			this.TrackballSpeedFastLbl.Size = new System.Drawing.Size(32, 40);
			this.TrackballSpeedFastLbl.TabIndex = 2;
			this.TrackballSpeedFastLbl.Text = "fast";
			this.TrackballSpeedFastLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ScrollWheelOptionsGroup
			// 
			this.ScrollWheelOptionsGroup.Controls.Add(this.EnableScrollWheelCheck);
			this.ScrollWheelOptionsGroup.Controls.Add(this.EnableScrollWheelVolumeCheck);
			this.ScrollWheelOptionsGroup.Location = new System.Drawing.Point(8, 0);
			this.ScrollWheelOptionsGroup.Name = "ScrollWheelOptionsGroup";
			this.ScrollWheelOptionsGroup.Size = new System.Drawing.Size(224, 72);
			this.ScrollWheelOptionsGroup.TabIndex = 0;
			this.ScrollWheelOptionsGroup.TabStop = false;
			this.ScrollWheelOptionsGroup.Text = "Scroll Wheel";
			// 
			// EnableScrollWheelCheck
			// 
			this.EnableScrollWheelCheck.Location = new System.Drawing.Point(8, 16);
			this.EnableScrollWheelCheck.Name = "EnableScrollWheelCheck";
			this.EnableScrollWheelCheck.Size = new System.Drawing.Size(208, 24);
			this.EnableScrollWheelCheck.TabIndex = 0;
			this.EnableScrollWheelCheck.Text = "Enable Scroll &Wheel";
			this.EnableScrollWheelCheck.CheckedChanged += new System.EventHandler(this.EnableScrollWheelCheck_CheckedChanged);
			// 
			// EnableScrollWheelVolumeCheck
			// 
			this.EnableScrollWheelVolumeCheck.Location = new System.Drawing.Point(8, 40);
			this.EnableScrollWheelVolumeCheck.Name = "EnableScrollWheelVolumeCheck";
			this.EnableScrollWheelVolumeCheck.Size = new System.Drawing.Size(208, 24);
			this.EnableScrollWheelVolumeCheck.TabIndex = 1;
			this.EnableScrollWheelVolumeCheck.Text = "Enable Scroll Wh&eel Volume Control";
			this.EnableScrollWheelVolumeCheck.CheckedChanged += new System.EventHandler(this.EnableScrollWheelVolumeCheck_CheckedChanged);
			// 
			// TrackballOptionsGroup
			// 
			this.TrackballOptionsGroup.Controls.Add(this.EnableTrackballCheck);
			this.TrackballOptionsGroup.Location = new System.Drawing.Point(8, 80);
			this.TrackballOptionsGroup.Name = "TrackballOptionsGroup";
			this.TrackballOptionsGroup.Size = new System.Drawing.Size(224, 48);
			this.TrackballOptionsGroup.TabIndex = 1;
			this.TrackballOptionsGroup.TabStop = false;
			this.TrackballOptionsGroup.Text = "Trackball";
			// 
			// EnableTrackballCheck
			// 
			this.EnableTrackballCheck.Location = new System.Drawing.Point(8, 16);
			this.EnableTrackballCheck.Name = "EnableTrackballCheck";
			this.EnableTrackballCheck.Size = new System.Drawing.Size(208, 24);
			this.EnableTrackballCheck.TabIndex = 0;
			this.EnableTrackballCheck.Text = "Enable &Trackball";
			this.EnableTrackballCheck.CheckedChanged += new System.EventHandler(this.EnableTrackballCheck_CheckedChanged);
			// 
			// ButtonClickSuppressionOptionsGroup
			// 
			this.ButtonClickSuppressionOptionsGroup.Controls.Add(this.EnableButtonClickSuppressionCheck);
			this.ButtonClickSuppressionOptionsGroup.Location = new System.Drawing.Point(8, 136);
			this.ButtonClickSuppressionOptionsGroup.Name = "ButtonClickSuppressionOptionsGroup";
			this.ButtonClickSuppressionOptionsGroup.Size = new System.Drawing.Size(224, 48);
			this.ButtonClickSuppressionOptionsGroup.TabIndex = 2;
			this.ButtonClickSuppressionOptionsGroup.TabStop = false;
			this.ButtonClickSuppressionOptionsGroup.Text = "Button Click Suppression";
			// 
			// EnableButtonClickSuppressionCheck
			// 
			this.EnableButtonClickSuppressionCheck.Location = new System.Drawing.Point(8, 16);
			this.EnableButtonClickSuppressionCheck.Name = "EnableButtonClickSuppressionCheck";
			this.EnableButtonClickSuppressionCheck.Size = new System.Drawing.Size(208, 24);
			this.EnableButtonClickSuppressionCheck.TabIndex = 0;
			this.EnableButtonClickSuppressionCheck.Text = "Enable &Button Click Suppression";
			this.EnableButtonClickSuppressionCheck.CheckedChanged += new System.EventHandler(this.EnableButtonClickSuppressionCheck_CheckedChanged);
			// 
			// PowerModeOptionsGroup
			// 
			this.PowerModeOptionsGroup.Controls.Add(this.StandardPowerModeRadio);
			this.PowerModeOptionsGroup.Controls.Add(this.LowPowerModeRadio);
			this.PowerModeOptionsGroup.Location = new System.Drawing.Point(8, 192);
			this.PowerModeOptionsGroup.Name = "PowerModeOptionsGroup";
			this.PowerModeOptionsGroup.Size = new System.Drawing.Size(224, 72);
			this.PowerModeOptionsGroup.TabIndex = 3;
			this.PowerModeOptionsGroup.TabStop = false;
			this.PowerModeOptionsGroup.Text = "Power Mode";
			// 
			// StandardPowerModeRadio
			// 
			this.StandardPowerModeRadio.Location = new System.Drawing.Point(8, 16);
			this.StandardPowerModeRadio.Name = "StandardPowerModeRadio";
			this.StandardPowerModeRadio.Size = new System.Drawing.Size(208, 24);
			this.StandardPowerModeRadio.TabIndex = 0;
			this.StandardPowerModeRadio.Text = "&Standard Power Mode";
			this.StandardPowerModeRadio.CheckedChanged += new System.EventHandler(this.StandardPowerModeRadio_CheckedChanged);
			// 
			// LowPowerModeRadio
			// 
			this.LowPowerModeRadio.Location = new System.Drawing.Point(8, 40);
			this.LowPowerModeRadio.Name = "LowPowerModeRadio";
			this.LowPowerModeRadio.Size = new System.Drawing.Size(208, 24);
			this.UStatusBar.SetStatusBarText(this.LowPowerModeRadio, "wd");
			this.LowPowerModeRadio.TabIndex = 1;
			this.LowPowerModeRadio.Text = "&Low Power Mode";
			this.LowPowerModeRadio.CheckedChanged += new System.EventHandler(this.LowPowerModeRadio_CheckedChanged);
			// 
			// LockDeviceOptionsGroup
			// 
			this.LockDeviceOptionsGroup.Controls.Add(this.LockDeviceCheck);
			this.LockDeviceOptionsGroup.Location = new System.Drawing.Point(8, 272);
			this.LockDeviceOptionsGroup.Name = "LockDeviceOptionsGroup";
			this.LockDeviceOptionsGroup.Size = new System.Drawing.Size(224, 48);
			this.LockDeviceOptionsGroup.TabIndex = 4;
			this.LockDeviceOptionsGroup.TabStop = false;
			this.LockDeviceOptionsGroup.Text = "Lock Device";
			// 
			// LockDeviceCheck
			// 
			this.LockDeviceCheck.Location = new System.Drawing.Point(8, 16);
			this.LockDeviceCheck.Name = "LockDeviceCheck";
			this.LockDeviceCheck.Size = new System.Drawing.Size(208, 24);
			this.LockDeviceCheck.TabIndex = 0;
			this.LockDeviceCheck.Text = "L&ock Device Settings";
			this.LockDeviceCheck.CheckedChanged += new System.EventHandler(this.LockDeviceCheck_CheckedChanged);
			// 
			// _FormBase_Toolbars_Dock_Area_Left
			// 
			this._FormBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._FormBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._FormBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._FormBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 46);
			this._FormBase_Toolbars_Dock_Area_Left.Name = "_FormBase_Toolbars_Dock_Area_Left";
			this._FormBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 577);
			this._FormBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.UToolbarMgr;
			// 
			// _FormBase_Toolbars_Dock_Area_Right
			// 
			this._FormBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._FormBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._FormBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._FormBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(768, 46);
			this._FormBase_Toolbars_Dock_Area_Right.Name = "_FormBase_Toolbars_Dock_Area_Right";
			this._FormBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 577);
			this._FormBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.UToolbarMgr;
			// 
			// _FormBase_Toolbars_Dock_Area_Top
			// 
			this._FormBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._FormBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._FormBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._FormBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._FormBase_Toolbars_Dock_Area_Top.Name = "_FormBase_Toolbars_Dock_Area_Top";
			this._FormBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(768, 46);
			this._FormBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.UToolbarMgr;
			// 
			// _FormBase_Toolbars_Dock_Area_Bottom
			// 
			this._FormBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._FormBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._FormBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._FormBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 623);
			this._FormBase_Toolbars_Dock_Area_Bottom.Name = "_FormBase_Toolbars_Dock_Area_Bottom";
			this._FormBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(768, 0);
			this._FormBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.UToolbarMgr;
			// 
			// UStatusBar
			// 
			this.UStatusBar.Location = new System.Drawing.Point(0, 623);
			this.UStatusBar.Name = "UStatusBar";
			this.UStatusBar.Padding = new Infragistics.Win.UltraWinStatusBar.UIElementMargins(0, 2, 0, 0);
			ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
			ultraStatusPanel2.Key = "DeviceCaptionPanel";
			ultraStatusPanel2.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
			ultraStatusPanel2.Text = "Connected device:  ";
			ultraStatusPanel3.Key = "DevicePanel";
			ultraStatusPanel3.Width = 300;
			this.UStatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2,
            ultraStatusPanel3});
			this.UStatusBar.Size = new System.Drawing.Size(768, 23);
			this.UStatusBar.TabIndex = 1;
			// 
			// OpenFileDlg
			// 
			this.OpenFileDlg.DefaultExt = "smc";
			this.OpenFileDlg.Filter = "SpeechMikeII Device Configurations (*.smc)|*.smc|All files|*.*";
			// 
			// SaveFileDlg
			// 
			this.SaveFileDlg.DefaultExt = "smc";
			this.SaveFileDlg.Filter = "SpeechMikeII Device Configurations (*.smc)|*.smc|All files|*.*";
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(768, 646);
			this.Controls.Add(this.FormBase_Fill_Panel);
			this.Controls.Add(this._FormBase_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._FormBase_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._FormBase_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._FormBase_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this.UStatusBar);
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.MinimumSize = new System.Drawing.Size(704, 584);
			this.Name = "MainForm";
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SpeechMikeII Device Configuration";
			this.Closed += new System.EventHandler(this.MainForm_Closed);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.UToolbarMgr)).EndInit();
			this.FormBase_Fill_Panel.ResumeLayout(false);
			this.FormBase_Fill_Panel.PerformLayout();
			this.ResizeContentPanel.ResumeLayout(false);
			this.DeviceEventPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ButtonEditGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EditorDS)).EndInit();
			this.DeviceOptionsPanel.ResumeLayout(false);
			this.ScanModeGroup.ResumeLayout(false);
			this.BottomButtonOptionsGroup.ResumeLayout(false);
			this.MouseOptionsGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pcMouse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SimpleMousePicture)).EndInit();
			this.TroubleshooterGroup.ResumeLayout(false);
			this.TrackballSpeedGroup.ResumeLayout(false);
			this.TrackballSpeedGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.TrackballSpeedControl)).EndInit();
			this.ScrollWheelOptionsGroup.ResumeLayout(false);
			this.TrackballOptionsGroup.ResumeLayout(false);
			this.ButtonClickSuppressionOptionsGroup.ResumeLayout(false);
			this.PowerModeOptionsGroup.ResumeLayout(false);
			this.LockDeviceOptionsGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Form events
		/// <summary>
		/// Runs after Init, so _ConnectedDevices and the registry state are already known.
		/// EnableControls is called before the FileNewFromDownload test because that tool's Enabled
		/// flag is what decides whether a single connected device is downloaded at startup;
		/// otherwise the catalogue row with LFH 0 is shown.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			Trace.Function();

			this.InitializeBarcodedDevices();

			// Make transparent mouse image.
			Bitmap mousePic = Globals.LoadBitmap("SimpleModeMouse.bmp");
			// The colour at pixel (1, 1) is treated as the background and made transparent
			// everywhere in the bitmap.
			mousePic.MakeTransparent(mousePic.GetPixel(1, 1));
			pcMouse.Image = mousePic;

			// Gives the splitter its 50/50 starting position, the same as the Splitter50_50 tool.
			ResizeSplitter(1, 2);

			EnableControls();

			if(UToolbarMgr.Tools["FileNewFromDownload"].SharedProps.Enabled)
				this.FileNewFromDownload();
			else
			{
				//Display the hardware connected to station. 
				DeviceConfigDS.DeviceRow deviceRow = Globals.DeviceConfiguration.Device.FindByLFH(0);
				// Init leaves LFH 0 out of the New and download menus because they list only LFH >
				// 0. No device is selected here, so EditorDS stays empty and editing stays
				// disabled.
				DevicePicture.SetDevice(deviceRow);
			}

			// Applied last so that SwitchMode's FillDeviceSettingsUI sees a device already loaded
			// by the download above. A foot control loaded there has disabled the switch and keeps
			// normal mode.
			if (ShouldSwitchModeOnStartup && UToolbarMgr.Tools["SwitchMode"].SharedProps.Enabled)
				SwitchMode();
		}

		/// <summary>
		/// Called from MainForm_Load, so each form load appends these three LFHs once.
		/// </summary>
		private void InitializeBarcodedDevices()
		{
			// LFHs of all devices that are known to support barcodes.
			BarcodedDevices.Add(0x14A0);
			BarcodedDevices.Add(0x14A2);
			BarcodedDevices.Add(0x14A4);
		}

		// -------------------------------------------------------
		// Initialization methods                    
		// -------------------------------------------------------
		private void Init()
		{
			Trace.Function();

			// Runs first so the device control exists and _ConnectedDevices is filled before
			// MainForm_Load calls EnableControls.
			InitSpMikeCtrl();

			DevicePicture = new DevicePictureControl();
			DevicePicture.BackColor = System.Drawing.Color.White;
			DevicePicture.Dock = DockStyle.Fill;
			DevicePicturePanel.Controls.Add(DevicePicture);
			// The picture control is created here rather than in InitializeComponent; its button
			// clicks select the matching grid row.
			DevicePicture.ButtonClick += new DevicePictureControl.ButtonClickEventHandler(DevicePicture_ButtonClick);

			ButtonEditGrid.Dock = DockStyle.Fill;
			ListTool deviceMenu = (ListTool)UToolbarMgr.Tools["FileNewMenuTypeList"];
			ListTool downloadMenu = (ListTool)UToolbarMgr.Tools["DownloadFootControlList"];
			// Builds the New menu from every catalogue device with LFH > 0; foot control devices
			// also get an entry in the download list. Each item's Value holds the LFH, which
			// UToolbarMgr_ToolClick casts back to int.
			foreach(DeviceConfigDS.DeviceRow device in Globals.DeviceConfiguration.Device)
			{
				if(device.LFH > 0)
				{
					ListToolItem itemNew = deviceMenu.ListToolItems.Add(device.LFH.ToString());
					itemNew.Value = device.LFH;
					// Example: a device named X with LFH 5260 is listed as "X (LFH5260)"; other
					// device types show the name only.
					if(GetDeviceType(device.LFH) == DeviceType.SpeechMike2)
						itemNew.Text = string.Format("{1} (LFH{0})", device.LFH, device.Name);
					else
						itemNew.Text = device.Name;

					if (GetDeviceType(device.LFH) == DeviceType.FootControl)
					{
						string itemText = Globals.GetString("DOWNLOAD_FOOTCONTROL_CAPTION", device.Name);
						ListToolItem itemDownload = downloadMenu.ListToolItems.Add(itemText);
						itemDownload.Text = itemText;
						itemDownload.Value = device.LFH;
					}
				}
			}

			{
				ValueList eventVL = ButtonEditGrid.DisplayLayout.ValueLists["EventIdList"];

				// Remove(0, 8) drops the eight-character spmEvent prefix, so
				// spmEventMouseButtonLeft becomes the item value MouseButtonLeft. UploadSettings
				// prepends spmEvent again and DownloadSettings strips it with Substring(8), which
				// keeps the three in step.
				foreach(string eventName in Enum.GetNames(typeof(spmConfigurationEvents)))
					AddEventToValueList(eventVL, eventName.Remove(0,8), "EVENT_");

				eventVL = ButtonEditGrid.DisplayLayout.ValueLists["FootControlEventIdList"];

				foreach(string eventName in Enum.GetNames(typeof(spmControlDeviceEvent)))
				{
					// Only the Pressed names are listed. The substring drops the three-character
					// spm prefix and the seven-character Pressed suffix, so
					// spmFootControlButton1Pressed becomes FootControlButton1, the form
					// UploadFootControlSettings rebuilds with spm + EventId + Pressed.
					if(eventName.EndsWith("Pressed"))
						AddEventToValueList(eventVL, eventName.Substring(3, eventName.Length - 3 - 7), "FOOTCONTROLEVENT_");
				}
			}

			// When the key is missing nothing is restored: the view tools keep their designer
			// states, ShouldSwitchModeOnStartup stays false and the recent list stays empty.
			using(RegistryKey appKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Zentevik Speech Processing Dictation Systems\Device Configuration"))
			{
				if(appKey != null)
				{
					// restore the state of the menus "View ..." when the application was
					// closed last time
					Infragistics.Win.UltraWinToolbars.StateButtonTool stateBtn;

					stateBtn = (Infragistics.Win.UltraWinToolbars.StateButtonTool)UToolbarMgr.Tools["ViewToolbar"];
					// Values are read as text and converted, so a missing value falls back to the
					// given default: toolbar and status bar shown, identifier views off.
					stateBtn.Checked = Convert.ToInt32(appKey.GetValue("ViewToolbar", 1).ToString()) != 0;

					stateBtn = (Infragistics.Win.UltraWinToolbars.StateButtonTool)UToolbarMgr.Tools["ViewStatusbar"];
					stateBtn.Checked = Convert.ToInt32(appKey.GetValue("ViewStatusbar", 1).ToString()) != 0;

					stateBtn = (Infragistics.Win.UltraWinToolbars.StateButtonTool)UToolbarMgr.Tools["ViewButtonId"];
					stateBtn.Checked = Convert.ToInt32(appKey.GetValue("ViewButtonId", 0).ToString()) != 0;

					stateBtn = (Infragistics.Win.UltraWinToolbars.StateButtonTool)UToolbarMgr.Tools["ViewEventId"];
					stateBtn.Checked = Convert.ToInt32(appKey.GetValue("ViewEventId", 0).ToString()) != 0;

					// A missing NormalMode value defaults to 1 and keeps normal mode; only a
					// stored 0 requests the switch at load.
					AppMode modeToggle = Convert.ToInt32(appKey.GetValue("NormalMode", 1).ToString()) != 0 ? AppMode.NormalMode : AppMode.SimpleMode;
					ShouldSwitchModeOnStartup = modeToggle == AppMode.SimpleMode;

					// Load restore and restore list with the recently opened files.
					string[] recentFiles = (string[])appKey.GetValue("RecentFiles");

					if(recentFiles != null)
					{
						_RecentFiles.AddRange(recentFiles);
						// AddRange keeps the stored order, so the first entry stays the most
						// recent.
						FillRecentFileList();
					}
				}
				
				// Installed whether or not the key exists; the hook handle is released in Dispose.
				InitMouseHook();
			}
		}

		private void InitSpMikeCtrl()
		{
			Trace.Function();

			_SpMikeCtrl = new SpeechMikeControlClass();
			_SpMikeCtrl.SPMEventDeviceConnected += new SPMEventDeviceConnectedEventHandler(SpMikeCtrl_SPMEventDeviceConnected);
			_SpMikeCtrl.SPMEventDeviceDisconnected += new SPMEventDeviceDisconnectedEventHandler(SpMikeCtrl_SPMEventDeviceDisconnected);
			_SpMikeCtrl.SPMEventButton += new SPMEventButtonEventHandler(SpMikeCtrl_SPMEventButton);

			// The devices attached at start; an unknown one is reported as on connection.
			try
			{
				// ShowDeviceInfo throws for a connected LFH missing from the catalogue; catching
				// it here lets the form still be constructed with such a device attached.
				this.ShowDeviceInfo();
			}
			catch(Exception ex)
			{
				Trace.Exception(ex, "InitSpMikeCtrl");
				Globals.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// CreateSubKey opens the key or creates it, so the values are written even on a first run.
		/// The ints are stored as DWORDs and the recent list as a multi-string, the forms Init
		/// reads back.
		/// </summary>
		private void MainForm_Closed(object sender, System.EventArgs e)
		{
			Trace.Function();

			// save the menus "View ..." state
			using(RegistryKey appKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Zentevik Speech Processing Dictation Systems\Device Configuration"))
			{
				Infragistics.Win.UltraWinToolbars.StateButtonTool stateBtn;

				stateBtn = (Infragistics.Win.UltraWinToolbars.StateButtonTool)UToolbarMgr.Tools["ViewToolbar"];
				appKey.SetValue( "ViewToolbar", stateBtn.Checked?1:0 );

				stateBtn = (Infragistics.Win.UltraWinToolbars.StateButtonTool)UToolbarMgr.Tools["ViewStatusbar"];
				appKey.SetValue("ViewStatusbar", stateBtn.Checked?1:0);

				stateBtn = (Infragistics.Win.UltraWinToolbars.StateButtonTool)UToolbarMgr.Tools["ViewButtonId"];
				appKey.SetValue("ViewButtonId", stateBtn.Checked?1:0);

				stateBtn = (Infragistics.Win.UltraWinToolbars.StateButtonTool)UToolbarMgr.Tools["ViewEventId"];
				appKey.SetValue("ViewEventId", stateBtn.Checked?1:0);

				// Stores 1 for NormalMode and 0 otherwise, the inverse of what Init tests to set
				// ShouldSwitchModeOnStartup.
				appKey.SetValue("NormalMode", CurrAppMode == AppMode.NormalMode ? 1 : 0);

				// save the names of the recently opened files
				string[] array = new string[_RecentFiles.Count];
				_RecentFiles.CopyTo(array, 0);
				appKey.SetValue("RecentFiles", array);
			}
		}

		/// <summary>
		/// The stored value is the bare identifier; the displayed text comes from the string
		/// resource named prefix + identifier, for example EVENT_MouseButtonLeft.
		/// </summary>
		private void AddEventToValueList(ValueList eventVL, string eventId, string prefix)
		{
			eventVL.ValueListItems.Add(eventId, Globals.GetString(prefix + eventId));
		}

		/// <summary>
		/// Single dispatcher for every menu and toolbar tool, keyed by tool Key. Any exception
		/// thrown by a command is traced and shown here, so command methods can throw without
		/// bringing the form down.
		/// </summary>
		private void UToolbarMgr_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			Trace.Function();
			Trace.Info("UToolbarMgr_ToolClick/e.Tool.Key='{0}'", e.Tool.Key);
			// Label tools are display only and have no command.
			if(e.Tool is LabelTool)
				return;

			try
			{
				switch(e.Tool.Key)
				{
					case "ActionDownloadSettings":
					case "ToolDownloadSettings":
						this.FileNewFromDownload();
						break;

					case "FileNewMenuTypeList":
						// Value was set to the device LFH when Init built this list.
						this.FileNew((int)e.ListToolItem.Value);
						break;
					
					case "FileOpen":
					case "ToolOpen":
						this.FileOpen();
						break;
					
					case "FileSave":
					case "ToolSave":
						this.FileSave();
						break;

					case "FileSaveAs":
					case "ToolSaveAs":
						this.FileSaveAs();
						break;

					case "FileRecentFiles":
						// The item's Tag holds the full path; the visible text is only the
						// shortened form built by FillRecentFileList.
						FileOpen((string)e.ListToolItem.Tag);
						break;

					case "FileExit":
						Close();
						break;

					case "ViewToolbar":
					{
						Infragistics.Win.UltraWinToolbars.StateButtonTool tool = (Infragistics.Win.UltraWinToolbars.StateButtonTool)UToolbarMgr.Tools["ViewToolbar"];
						UToolbarMgr.Toolbars["StandardToolBar"].Visible = tool.Checked;
					}
						break;

					case "ViewStatusbar":
					{
						Infragistics.Win.UltraWinToolbars.StateButtonTool tool = (Infragistics.Win.UltraWinToolbars.StateButtonTool)UToolbarMgr.Tools["ViewStatusbar"];
						this.UStatusBar.Visible = tool.Checked;
					}
						break;

					case "ViewButtonId":
						// The arguments expand to the ViewButtonId tool and the ButtonIdList value
						// list.
						SetValueListDisplayType("Button" , "Button");
						break;

					case "ViewEventId":
						SetValueListDisplayType("Event", "Event");
						// The one View tool switches both event lists, since the EventId column
						// uses either list depending on the device type.
						SetValueListDisplayType("Event", "FootControlEvent");
						break;

					case "ToolUploadSettings":
					case "ActionUploadSettings":
						// The upload tools are enabled only when EnableControls found a selected
						// device, which this dereference relies on. Foot control devices take the
						// pedal upload path.
						if(this.GetDeviceType(this._SelectedDevice.LFH) == DeviceType.FootControl)
							this.UploadFootControlSettings();
						else
							this.UploadSettings();
						break;

					case "HelpHelpTopics":
					{
						string fileName = Globals.MakePath("DeviceConfiguration.chm");
						// Opens DeviceConfiguration.chm through Globals.HtmlHelp with no owner
						// window handle.
						Globals.HtmlHelp(IntPtr.Zero, fileName, 1, 0);
					}
						break;

					case "HelpAbout":
					{
						AboutForm aboutForm = new AboutForm();
						aboutForm.ShowDialog(this);
					}
						break;

					case "Splitter25_75":
						// Each splitter tool passes a fraction of the combined panel width, here
						// one quarter.
						ResizeSplitter(1, 4);
						break;

					case "Splitter50_50":
						ResizeSplitter(1, 2);
						break;

					case "Splitter75_25":
						ResizeSplitter(3, 4);
						break;

					case "DownloadFootControlList":
						this.FileDownloadFootControlSettings((int)e.ListToolItem.Value);
						break;

					case "ActionUploadFootControlSettings":
					case "ToolUploadFootControlSettings":
						this.UploadFootControlSettings();
						break;

					case "SwitchMode":
						this.SwitchMode();
						break;

					case "FileNewMenu":
						break;

					case "ToolNewMenu":
						break;

					default:
						// Reached by any tool key without a case above.
						MessageBox.Show("ToolClick:" + e.Tool.Key);
						break;
				}

			}
			catch(Exception ex)
			{
				Trace.Exception(ex, "UToolbarMgr.ToolClick");
				Globals.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Toggles between normal and simple layouts in place. Simple mode hides the event grid
		/// panel and narrows the form by its width, hides four option groups and shows the mouse
		/// and bottom button groups; normal mode reverses each step using OldDevEventPanelWidth.
		/// The final FillDeviceSettingsUI refreshes the radios that only simple mode shows.
		/// </summary>
		private void SwitchMode()
		{
			if(CurrAppMode == AppMode.NormalMode)
			{
				OldDevEventPanelWidth = DeviceEventPanel.Width;
				DeviceEventPanel.Width = 0;
				DeviceEventPanel.Visible = false;
				Size min = this.MinimumSize;
				min.Width -= OldDevEventPanelWidth;
				this.MinimumSize = min;
				// The minimum width is lowered before the form width, so the shrink is not clamped
				// by the old minimum; the normal branch grows the width first and then raises the
				// minimum.
				this.Width -= OldDevEventPanelWidth;

				// Remove all groups that are not needed in simple mode.
				ButtonClickSuppressionOptionsGroup.Visible = false;
				PowerModeOptionsGroup.Visible = false;
				LockDeviceOptionsGroup.Visible = false;
				ScanModeGroup.Visible = false;

				// Reposition trackball speed groupbox to top of options column.
				Point pt = ButtonClickSuppressionOptionsGroup.Location;
				// Takes the slot the hidden click suppression group used, moving the trackball
				// speed group up.
				TrackballSpeedGroup.Location = pt;

				// Show extra groupboxes.
				MouseOptionsGroup.Visible = true;
				BottomButtonOptionsGroup.Visible = true;

				// Reposition troubleshooter groupbox to correct position.
				pt = BottomButtonOptionsGroup.Location;
				// With the designer layout, the bottom button group at Y 288 with height 72 gives
				// 288 + 72 + 8 = 368 for the troubleshooter group.
				pt.Y = pt.Y + BottomButtonOptionsGroup.Size.Height + GapBetweenGroupboxes;
				TroubleshooterGroup.Location = pt;

				// Resize options panel to new correct size.
				Size sz = DeviceOptionsPanel.Size;
				// The 40 pixels taken off here are added back in the normal branch, keeping the
				// two branches symmetrical.
				sz.Height -= 40;
				DeviceOptionsPanel.Size = sz;
				
				// Widened by the options panel width here and narrowed by the same amount in the
				// normal branch.
				SelectedDeviceTxt.Width += DeviceOptionsPanel.Width;

				UToolbarMgr.Toolbars["StandardToolBar"].Tools["SwitchMode"].SharedProps.Caption = Globals.GetString("MODE_CAPTION_NORMAL");
				UToolbarMgr.Toolbars["StandardToolBar"].Tools["SwitchMode"].SharedProps.ToolTipText = Globals.GetString("MODE_TOOLTIP_NORMAL");

				CurrAppMode = AppMode.SimpleMode;
			}
			else
			{
				this.Width += OldDevEventPanelWidth;
				Size min = this.MinimumSize;
				min.Width += OldDevEventPanelWidth;
				this.MinimumSize = min;
				DeviceEventPanel.Width = OldDevEventPanelWidth;
				DeviceEventPanel.Visible = true;

				// Add all previously removed group boxes.
				ButtonClickSuppressionOptionsGroup.Visible = true;
				PowerModeOptionsGroup.Visible = true;
				LockDeviceOptionsGroup.Visible = true;
				ScanModeGroup.Visible = true;

				// Move device specific groups to correct locations.
				Point pt = LockDeviceOptionsGroup.Location;
				// Example with designer values: lock group at Y 272, height 48, gap 8 gives Y 328,
				// the trackball speed group's designer position.
				pt = new Point(pt.X, LockDeviceOptionsGroup.Location.Y + LockDeviceOptionsGroup.Size.Height + GapBetweenGroupboxes);
				TrackballSpeedGroup.Location = pt;

				MouseOptionsGroup.Visible = false;
				BottomButtonOptionsGroup.Visible =false;
				
				// Scan mode group at Y 400 with height 88 plus the gap gives 496, the
				// troubleshooter group's designer position.
				pt.Y = ScanModeGroup.Location.Y + ScanModeGroup.Size.Height + GapBetweenGroupboxes;
				TroubleshooterGroup.Location = pt;

				// Restore size of options panel to its old correct size.
				Size sz = DeviceOptionsPanel.Size;
				sz.Height += 40;
				SelectedDeviceTxt.Width -= DeviceOptionsPanel.Width;
				DeviceOptionsPanel.Size = sz;

				UToolbarMgr.Toolbars["StandardToolBar"].Tools["SwitchMode"].SharedProps.Caption = Globals.GetString("MODE_CAPTION_SIMPLE");
				UToolbarMgr.Toolbars["StandardToolBar"].Tools["SwitchMode"].SharedProps.ToolTipText = Globals.GetString("MODE_TOOLTIP_SIMPLE");

				CurrAppMode = AppMode.NormalMode;
			}
			// Without a selected device EditorDS has no rows to copy, so the refill is skipped.
			if (_SelectedDevice != null)
				FillDeviceSettingsUI();
		}

		/// <summary>
		/// Sets the splitter position to num/denom of the two panels' combined width. Example: 192
		/// + 304 = 496, and 1/2 gives 248. Multiplying before dividing keeps integer precision: 496
		/// * 3 / 4 = 372.
		/// </summary>
		private void ResizeSplitter(int num, int denom)
		{
			Trace.Function();

			int totalLength = DevicePicturePanel.Width + DeviceEventPanel.Width;
			PictureGridSplitter.SplitPosition = (totalLength * num / denom);
		}
		#endregion

		#region Events
		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Trace.Function();
			// CanClose asks before discarding unsaved edits; any answer but Yes cancels the close.
			e.Cancel = !CanClose();
		}

		/// <summary>
		/// Recomputes every enable state from _SelectedDevice and _ConnectedDevices, and is called
		/// after each document change and each connect or disconnect. Upload needs all connected
		/// devices to share one LFH equal to the selected one; download needs exactly one connected
		/// device of one LFH.
		/// </summary>
		private void EnableControls()
		{
			Trace.Function();

			// look for a correct device
			bool validSelectedDevice = _SelectedDevice != null;

			// look whether the device hooked up is equal to the device
			// in the currently opened file
			bool sameDeviceConnected = SameLFHDeviceConnected;

			// _ConnectedDevices[0] is read only after sameDeviceConnected is true, which already
			// implies the array is non-null and non-empty.
			bool sameDeviceConnected_Valid = sameDeviceConnected && validSelectedDevice &&
				TransformLFH(_ConnectedDevices[0].LFHNumber) == _SelectedDevice.LFH;

			// allow upload only if a correct device is connected
			bool uploadAllowed = sameDeviceConnected_Valid;

			// allow download only if the SpeechMike is connected
			bool downloadAllowed = sameDeviceConnected &&
				_ConnectedDevices.Length == 1;

			// True for a selected foot control whether or not one is connected; besides the pedal
			// upload tools it disables the option groups that do not apply to foot controls.
			bool uploadFootControlAllowed = validSelectedDevice &&
				GetDeviceType(_SelectedDevice.LFH) == DeviceType.FootControl;

			// file menu
			UToolbarMgr.Tools["FileSave"].SharedProps.Enabled = validSelectedDevice;
			UToolbarMgr.Tools["ToolSave"].SharedProps.Enabled = validSelectedDevice;
			UToolbarMgr.Tools["FileSaveAs"].SharedProps.Enabled = validSelectedDevice;

			// action menu
			UToolbarMgr.Tools["ActionUploadSettings"].SharedProps.Enabled = uploadAllowed;
			UToolbarMgr.Tools["ToolUploadSettings"].SharedProps.Enabled = uploadAllowed;

			UToolbarMgr.Tools["FileNewFromDownload"].SharedProps.Enabled = downloadAllowed;
			UToolbarMgr.Tools["ActionDownloadSettings"].SharedProps.Enabled = downloadAllowed;
			UToolbarMgr.Tools["ToolDownloadSettings"].SharedProps.Enabled = downloadAllowed;

			UToolbarMgr.Tools["ActionUploadFootControlSettings"].SharedProps.Enabled = uploadFootControlAllowed;
			UToolbarMgr.Tools["ToolUploadFootControlSettings"].SharedProps.Enabled = uploadFootControlAllowed;

			// device page control
			DeviceEventPanel.Enabled = validSelectedDevice;

			// options panel
			DeviceOptionsPanel.Enabled = validSelectedDevice;
			ScrollWheelOptionsGroup.Enabled = validSelectedDevice && !uploadFootControlAllowed;
			TrackballOptionsGroup.Enabled = validSelectedDevice && !uploadFootControlAllowed;
			ButtonClickSuppressionOptionsGroup.Enabled = validSelectedDevice && !uploadFootControlAllowed;
			PowerModeOptionsGroup.Enabled = validSelectedDevice && !uploadFootControlAllowed;
			LockDeviceOptionsGroup.Enabled = validSelectedDevice && !uploadFootControlAllowed;
			TrackballSpeedGroup.Enabled = validSelectedDevice && !uploadFootControlAllowed && EnableTrackballSensitivity;
			// Short-circuit evaluation means _SelectedDevice.LFH is read only when a device is
			// selected.
			ScanModeGroup.Enabled = validSelectedDevice && !uploadFootControlAllowed && BarcodedDevices.Contains(_SelectedDevice.LFH);
			// Reset uploads to the device, so it is enabled only when the selected device can be
			// written: a matching connected device, or a foot control device.
			TroubleshooterGroup.Enabled = validSelectedDevice && (sameDeviceConnected_Valid || uploadFootControlAllowed);
		}

		/// <summary>
		/// Moves or inserts the path at the front and trims to four. Example: with [a, b, c, d],
		/// adding c gives [c, a, b, d]; adding e gives [e, a, b, c].
		/// </summary>
		private void AddRecentFile(string fileName)
		{
			Trace.Function();

			if(_RecentFiles.Contains(fileName))
			_RecentFiles.Remove(fileName);

			_RecentFiles.Insert(0, fileName);

			while(_RecentFiles.Count > 4)
				_RecentFiles.RemoveAt(4);

			FillRecentFileList();
		}

		/// <summary>
		/// Rebuilds the Recent Files items from _RecentFiles; item keys are the indexes 0, 1, 2 and
		/// so on, and the menu text is numbered from 1.
		/// </summary>
		private void FillRecentFileList()
		{
			Trace.Function();
			ListTool fileMRUList = (ListTool)UToolbarMgr.Tools["FileRecentFiles"];
			fileMRUList.ListToolItems.Clear();

			StringBuilder strCompactPath = new StringBuilder(40);
			int i = 0;
			foreach(string path in _RecentFiles)
			{
				// The same StringBuilder is reused for each path; the 40 passed here matches its
				// capacity.
				Globals.PathCompactPathEx(strCompactPath, path, 40, 0);
				ListToolItem item = fileMRUList.ListToolItems.Add(i.ToString());
				// Example: the first path becomes "&1 " followed by its shortened form, so the
				// digit 1 is its menu accelerator.
				item.Text = string.Format("&{0} {1}", i + 1, strCompactPath.ToString());
				item.Tag = path;
				++i;
			}
		}

		/// <summary>
		/// Commits a pending grid cell edit and the current DeviceConfiguration binding edit into
		/// EditorDS. Saving, uploading, CanClose and device button events call it first so they see
		/// the latest values.
		/// </summary>
		private void UpdateData()
		{
			Trace.Function();
			this.ButtonEditGrid.UpdateData();
			BindingManagerBase bm = this.BindingContext[this.EditorDS, "DeviceConfiguration"];
			bm.EndCurrentEdit();
		}

		/// <summary>
		/// Keeps at most one grid-driven highlight on the picture: the previous ButtonId is
		/// deselected before the new one is selected. A repeated ButtonId returns early, and with
		/// no selected device every button is reset.
		/// </summary>
		private void HighlightButton(string buttonId)
		{
			Trace.Function();
			Trace.Info("HighlightButton/buttonId='{0}'", buttonId);

			if(_SelectedDevice == null)
			{
				_PrevSelectedButtonId = null;
				DevicePicture.ResetAllButtons();
				return;
			}
			
			if(buttonId == _PrevSelectedButtonId)
				return;

			if(_PrevSelectedButtonId != null)
			{
				DeviceConfigDS.DeviceButtonRow row = GetDeviceButtonByButtonId(_SelectedDevice.LFH, _PrevSelectedButtonId);
				// The grid highlight passes 1 as the second argument, while MarkButton passes 0
				// for live device events.
				DevicePicture.DeselectButton(row.ListPosition, 1);
				_PrevSelectedButtonId = null;
			}

			if(buttonId != null)
			{
				DeviceConfigDS.DeviceButtonRow row = GetDeviceButtonByButtonId(_SelectedDevice.LFH, buttonId);
				DevicePicture.SelectButton(row.ListPosition, 1);
				_PrevSelectedButtonId = buttonId;
			}
		}

		/// <summary>
		/// Both activation handlers route to HighlightButton, so clicking a cell or moving the
		/// active row marks that row's button; no active cell clears the highlight.
		/// </summary>
		private void ButtonEditGrid_AfterCellActivate(object sender, System.EventArgs e)
		{
			Trace.Function();

			if(this.ButtonEditGrid.ActiveCell != null)
			{
				string buttonId = this.ButtonEditGrid.ActiveCell.Row.Cells["ButtonId"].Value.ToString();
				HighlightButton(buttonId);
			}
			else
			{
				HighlightButton(null);
			}
		}

		private void ButtonEditGrid_AfterRowActivate(object sender, System.EventArgs e)
		{
			Trace.Function();
			if(this.ButtonEditGrid.ActiveRow != null)
			{
				string buttonId = this.ButtonEditGrid.ActiveRow.Cells["ButtonId"].Value.ToString();
				HighlightButton(buttonId);
			}
			else
			{
				HighlightButton(null);
			}
		}

		/// <summary>
		/// Looks the button up in the catalogue with a DataTable filter; single quotes in buttonId
		/// are doubled so they stay inside the string literal, and null becomes an empty string.
		/// Taking [0] of an empty result throws IndexOutOfRangeException, so callers rely on the
		/// button existing.
		/// </summary>
		private DeviceConfigDS.DeviceButtonRow GetDeviceButtonByButtonId(int LFH, string buttonId)
		{
			Trace.Function();
			Trace.Info("GetDeviceButtonByButtonId/LFH={0};buttonId='{1}'", LFH, buttonId);
			return (DeviceConfigDS.DeviceButtonRow)Globals.DeviceConfiguration.DeviceButton.Select(
				string.Format("LFH = {0} AND ButtonId = '{1}'", LFH, (buttonId ?? string.Empty).Replace("'", "''")))[0];
		}

		/// <summary>
		/// Maps a click on the picture back to a ButtonId through the catalogue and activates the
		/// grid row that holds it, which raises the grid's activation handlers and so the picture
		/// highlight.
		/// </summary>
		private void DevicePicture_ButtonClick(object sender, DevicePictureControl.ButtonClickEventArgs e)
		{
			Trace.Function();

			string buttonId = Globals.DeviceConfiguration.DeviceButton.FindByLFHListPosition(_SelectedDevice.LFH, e.ListPosition).ButtonId;
			Trace.Info("DevicePicture_ButtonClick/ListPos={0};buttonId='{1}'", e.ListPosition, buttonId);

			foreach(UltraGridRow row in this.ButtonEditGrid.Rows)
			{
				// Value.Equals compares the cell's object value with the string, so a match needs
				// the cell to hold a string.
				if(row.Cells["ButtonId"].Value.Equals(buttonId))
				{
					ButtonEditGrid.Selected.Cells.Clear();
					ButtonEditGrid.Selected.Rows.Clear();
					ButtonEditGrid.Selected.Columns.Clear();

					row.Selected = true;
					row.Activate();
				}
			}
		}

		/// <summary>
		/// Cancels the toolbar list dropdown and hides its customize entry.
		/// </summary>
		private void UToolbarMgr_BeforeToolbarListDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventArgs e)
		{
			e.Cancel = true;
			e.ShowCustomizeMenuItem = false;
		}

		private void UToolbarMgr_BeforeDisplayCustomizeDialog(object sender, Infragistics.Win.UltraWinToolbars.BeforeDisplayCustomizeDialogEventArgs e)
		{
			e.Cancel = true;
		}

		/// <summary>
		/// True only when both mouse button rows exist and each sends its own event. Example:
		/// MouseButtonLeft→MouseButtonLeft and MouseButtonRight→MouseButtonRight gives true; a
		/// missing row gives false.
		/// </summary>
		private bool MouseRightHanded()
		{
			bool bLeftButtonLeftEvent = false;
			bool bRightButtonRightEvent = false;

			DeviceConfigDS.ButtonConfigurationRow row = this.EditorDS.ButtonConfiguration.FindByLFHButtonId(_SelectedDevice.LFH, "MouseButtonLeft");
			if(row != null)
				bLeftButtonLeftEvent = row.EventId == "MouseButtonLeft";
			row = this.EditorDS.ButtonConfiguration.FindByLFHButtonId(_SelectedDevice.LFH, "MouseButtonRight");
			if(row != null)
				bRightButtonRightEvent = row.EventId == "MouseButtonRight";

			if (bLeftButtonLeftEvent)
				return bRightButtonRightEvent;
			
			return false;
		}

		/// <summary>
		/// Mirror of MouseRightHanded: true only when both rows exist and their events are swapped.
		/// </summary>
		private bool MouseLeftHanded()
		{
			bool bLeftButtonRightEvent = false;
			bool bRightButtonLeftEvent = false;

			DeviceConfigDS.ButtonConfigurationRow row = this.EditorDS.ButtonConfiguration.FindByLFHButtonId(_SelectedDevice.LFH, "MouseButtonLeft");
			if(row != null)
				bLeftButtonRightEvent = row.EventId == "MouseButtonRight";
			row = this.EditorDS.ButtonConfiguration.FindByLFHButtonId(_SelectedDevice.LFH, "MouseButtonRight");
			if(row != null)
				bRightButtonLeftEvent = row.EventId == "MouseButtonLeft";

			if (bLeftButtonRightEvent)
				return bRightButtonLeftEvent;

			return false;
		}

		/// <summary>
		/// Reports whether the ButtonUnderneath2 row sends MouseButtonLeft; a missing row gives
		/// false. BottomButtonRight tests MouseButtonRight the same way.
		/// </summary>
		private bool BottomButtonLeft()
		{
			bool buttonLeft;

			buttonLeft = false;
			DeviceConfigDS.ButtonConfigurationRow row = this.EditorDS.ButtonConfiguration.FindByLFHButtonId(_SelectedDevice.LFH, "ButtonUnderneath2");
			if (row != null)
				buttonLeft = row.EventId == "MouseButtonLeft";

			return buttonLeft;
		}

		private bool BottomButtonRight()
		{
			bool buttonRight;

			buttonRight = false;
			DeviceConfigDS.ButtonConfigurationRow row = this.EditorDS.ButtonConfiguration.FindByLFHButtonId(_SelectedDevice.LFH, "ButtonUnderneath2");
			if (row != null)
				buttonRight = row.EventId == "MouseButtonRight";

			return buttonRight;
		}

		/// <summary>
		/// Copies EditorDS into the option controls. Setting Checked raises the CheckedChanged
		/// handlers, which write straight back into EditorDS rows, so this method can leave the
		/// dataset marked as changed. The mouse radios write only when they become checked, so
		/// clearing them keeps the loaded events. FileNew, FileNewFromDownload, DoFileOpen and
		/// FileDownloadFootControlSettings therefore call EditorDS.AcceptChanges after it, so
		/// CanClose does not report edits nobody made.
		/// </summary>
		private void FillDeviceSettingsUI()
		{
			// Fill in the alternative mouse buttons radioboxes.
			if (MouseLeftHanded())
				LeftHandedRadio.Checked = true;
			else if (MouseRightHanded())
				RightHandedRadio.Checked = true;
			else
			{
				LeftHandedRadio.Checked = false;
				RightHandedRadio.Checked = false;
			}

			// Fill in the select SpeechMike button:  Left or Right Mouse Button.
			if (BottomButtonLeft())
				LeftMouseBottomButtonRadio.Checked = true;
			else if (BottomButtonRight())
				RightMouseBottomButtonRadio.Checked = true;
			else
			{
				LeftMouseBottomButtonRadio.Checked = false;
				RightMouseBottomButtonRadio.Checked = false;
			}

			// The editor works on a single DeviceConfiguration row; every option handler indexes
			// [0] too.
			DeviceConfigDS.DeviceConfigurationRow deviceConfigurationRow = this.EditorDS.DeviceConfiguration[0];

			EnableScrollWheelCheck.Checked = deviceConfigurationRow.EnableScrollWheel;
			EnableScrollWheelVolumeCheck.Checked = deviceConfigurationRow.EnableScrollWheelVolumeControl;
			EnableTrackballCheck.Checked = deviceConfigurationRow.EnableTrackball;
			EnableButtonClickSuppressionCheck.Checked = deviceConfigurationRow.EnableButtonClickSuppression;

			if(deviceConfigurationRow.StandardPowerMode)
				StandardPowerModeRadio.Checked = true;
			else
				LowPowerModeRadio.Checked = true;

			LockDeviceCheck.Checked = deviceConfigurationRow.LockDeviceSettings;

			// Scan mode radios are set only for barcode devices; for others EnableControls keeps
			// the scan group disabled.
			if(BarcodedDevices.Contains(_SelectedDevice.LFH))
			{
				ScanModeEventRadio.Checked = deviceConfigurationRow.BarcodeScanModeHIDEvent;
				ScanModeKeyboardRadio.Checked = !deviceConfigurationRow.BarcodeScanModeHIDEvent;
			}

			// Setting Value in code raises no Scroll event, so unlike the check boxes this line
			// writes nothing back to the row.
			TrackballSpeedControl.Value = deviceConfigurationRow.TrackballSpeed;
		}

		/// <summary>
		/// Each option handler writes the control state straight into DeviceConfiguration[0]; this
		/// is how user edits reach EditorDS, and why FillDeviceSettingsUI can mark the dataset
		/// changed.
		/// </summary>
		private void EnableScrollWheelCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			DeviceConfigDS.DeviceConfigurationRow deviceConfigurationRow = this.EditorDS.DeviceConfiguration[0];
			deviceConfigurationRow.EnableScrollWheel = EnableScrollWheelCheck.Checked;
		}

		private void EnableScrollWheelVolumeCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			DeviceConfigDS.DeviceConfigurationRow deviceConfigurationRow = this.EditorDS.DeviceConfiguration[0];
			deviceConfigurationRow.EnableScrollWheelVolumeControl = EnableScrollWheelVolumeCheck.Checked;
		}

		private void EnableTrackballCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			DeviceConfigDS.DeviceConfigurationRow deviceConfigurationRow = this.EditorDS.DeviceConfiguration[0];
			deviceConfigurationRow.EnableTrackball = EnableTrackballCheck.Checked;
		}

		private void EnableButtonClickSuppressionCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			DeviceConfigDS.DeviceConfigurationRow deviceConfigurationRow = this.EditorDS.DeviceConfiguration[0];
			deviceConfigurationRow.EnableButtonClickSuppression = EnableButtonClickSuppressionCheck.Checked;
		}

		/// <summary>
		/// Writes true without reading Checked, so it also runs when this radio is unchecked;
		/// LowPowerModeRadio_CheckedChanged writes false the same way.
		/// </summary>
		private void StandardPowerModeRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			DeviceConfigDS.DeviceConfigurationRow deviceConfigurationRow = this.EditorDS.DeviceConfiguration[0];
			deviceConfigurationRow.StandardPowerMode = true;
		}

		private void LowPowerModeRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			DeviceConfigDS.DeviceConfigurationRow deviceConfigurationRow = this.EditorDS.DeviceConfiguration[0];
			deviceConfigurationRow.StandardPowerMode = false;
		}

		private void LockDeviceCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			DeviceConfigDS.DeviceConfigurationRow deviceConfigurationRow = this.EditorDS.DeviceConfiguration[0];
			deviceConfigurationRow.LockDeviceSettings = LockDeviceCheck.Checked;
		}

		/// <summary>
		/// The track bar range is 0 to 3 from the designer; UploadSettings casts this value to
		/// spmTrackballSensitivity.
		/// </summary>
		private void TrackballSpeedControl_Scroll(object sender, System.EventArgs e)
		{
			DeviceConfigDS.DeviceConfigurationRow deviceConfigurationRow = this.EditorDS.DeviceConfiguration[0];
			deviceConfigurationRow.TrackballSpeed = TrackballSpeedControl.Value;
		}

		/// <summary>
		/// Replaces the editor with the catalogue defaults for the selected device and uploads them
		/// at once. AcceptChanges comes first so FileNew's CanClose does not ask about edits the
		/// user has just agreed to discard. Device types other than the two handled are ignored.
		/// </summary>
		private void ResetBtn_Click(object sender, System.EventArgs e)
		{
			Trace.Function();

			if(_SelectedDevice == null)
				return;

			DeviceType deviceType = GetDeviceType(_SelectedDevice.LFH);
			switch(deviceType)
			{
				case DeviceType.SpeechMike2:
					if(MessageBox.Show(this, Globals.GetString("RESET_SPEECHMIKEII_CONFIRM"),
						Globals.MessageBoxCaption, MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
						return;

					EditorDS.AcceptChanges();
					FileNew(_SelectedDevice.LFH);
					UploadSettings();
					break;

				case DeviceType.FootControl:
					if(MessageBox.Show(this, Globals.GetString("RESET_FOOTCONTROL_CONFIRM"), Globals.MessageBoxCaption, MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
						return;

					EditorDS.AcceptChanges();
					FileNew(_SelectedDevice.LFH);
					UploadFootControlSettings();
					break;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Loads a catalogue device into the editor: sets the SwitchMode tool and MapBarcode column
		/// for its type, clears any previous document, then merges the device row with its default
		/// button and option rows into EditorDS and accepts them. newLFH &lt;= 0 only clears.
		/// </summary>
		private void SelectDevice(int newLFH)
		{
			Trace.Function();
			Trace.Info("SelectDevice, LFH={0}", newLFH);

			if(GetDeviceType(newLFH) == DeviceType.FootControl)
			{
				// Foot control devices are edited only in normal mode, so simple mode is left
				// first and the switch is then disabled.
				if(CurrAppMode == AppMode.SimpleMode)
					SwitchMode();

				UToolbarMgr.Tools["SwitchMode"].SharedProps.Enabled = false;
			}
			else
				UToolbarMgr.Tools["SwitchMode"].SharedProps.Enabled = true;

			if(BarcodedDevices.Contains(newLFH))
				this.ButtonEditGrid.DisplayLayout.Bands["ButtonConfiguration"].Columns["MapBarcode"].Hidden = false;
			else
				this.ButtonEditGrid.DisplayLayout.Bands["ButtonConfiguration"].Columns["MapBarcode"].Hidden = true;

			this.Cursor = Cursors.WaitCursor;
			try
			{
				// make sure that everything is correctly reset
				if(_SelectedDevice != null)
				{
					// Only a previously selected device leaves picture, highlight and dataset
					// state to reset.
					DevicePicture.SetDevice(null);
					_PrevSelectedButtonId = null;
					EditorDS.Clear();
				}

				if(newLFH > 0)
				{
					// find the selected device in the document
					_SelectedDevice = Globals.DeviceConfiguration.Device.FindByLFH(newLFH);
					if(_SelectedDevice == null)
					{
						Trace.Info("ERROR_LFH_NOTFOUND");
						MessageBox.Show(this, Globals.GetString("ERROR_LFH_NOTFOUND", newLFH), Globals.MessageBoxCaption,
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						// _SelectedDevice is left null and EditorDS empty here; DoFileOpen checks
						// for this after calling SelectDevice.
						return;
					}

					if (GetDeviceType(_SelectedDevice.LFH) == DeviceType.SpeechMike2)
						this.SelectedDeviceTxt.Text = Globals.GetString("DEVICE_STRING",
							_SelectedDevice.Name, _SelectedDevice.LFH, "??");
					else
						this.SelectedDeviceTxt.Text = _SelectedDevice.Name;

					this.DevicePicture.SetDevice(_SelectedDevice);

					DeviceType deviceType = GetDeviceType(newLFH);

					// Create a list of button ids for use when displaying the dropdown 
					// list in the grid.
					this.CreateButtonIdList();

					// Devices of type SpeechMike2 offer the configuration event list; every other
					// type gets the pedal event list.
					this.ButtonEditGrid.DisplayLayout.Bands["ButtonConfiguration"].Columns["EventId"].ValueList =
						this.ButtonEditGrid.DisplayLayout.ValueLists[deviceType == DeviceType.SpeechMike2 ?
							"EventIdList" : "FootControlEventIdList"];

					// copy the rows of the configuration to the dataset EditorDS
					this.EditorDS.Merge(new DataRow[] { _SelectedDevice });
					// The button and option rows are the device row's child rows, so only this
					// device's defaults are copied.
					this.EditorDS.Merge(_SelectedDevice.GetButtonConfigurationRows());
					this.EditorDS.Merge(_SelectedDevice.GetDeviceConfigurationRows());

					// Marks the catalogue defaults as unchanged, so only later edits count for
					// CanClose.
					this.EditorDS.AcceptChanges();

					// Make sure that the first row is active.
					BindingManagerBase bm = this.BindingContext[this.EditorDS, "DeviceConfiguration"];
					// Moves the DeviceConfiguration binding to the first row, the row UpdateData
					// later ends edits on.
					bm.Position = 0;
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Rebuilds the Button column's value list for the selected device. A button with a
		/// catalogue name shows that name; an unnamed one is labelled by its default event's text,
		/// with the slider prefix for ButtonIds starting with SL.
		/// </summary>
		private void CreateButtonIdList()
		{
			Trace.Function();
			ValueList buttonIdList = this.ButtonEditGrid.DisplayLayout.ValueLists["ButtonIdList"];
			
			// clear the list on the second call
			buttonIdList.ValueListItems.Clear();

			DataRow[] buttonRows = this._SelectedDevice.GetButtonConfigurationRows();
			
			foreach(DataRow r in buttonRows)
			{
				DeviceConfigDS.ButtonConfigurationRow buttonRow = (DeviceConfigDS.ButtonConfigurationRow)r;
				string buttonId = buttonRow.ButtonId;

				string itemText = null;
				DeviceConfigDS.DeviceButtonRow deviceButtonRow = (DeviceConfigDS.DeviceButtonRow)Globals.DeviceConfiguration.DeviceButton.Select(
					string.Format("LFH = {0} AND ButtonId = '{1}'", this._SelectedDevice.LFH, (buttonId ?? string.Empty).Replace("'", "''")))[0];

				if(deviceButtonRow.IsButtonNameNull())
				{
					// the button has no name so make one
					itemText = Globals.GetString("EVENT_" + buttonRow.EventId);

					if(buttonId.StartsWith("SL"))
						itemText = Globals.GetString("SLIDER_PREFIX") + itemText;
				}
				else
				{
					itemText = deviceButtonRow.ButtonName;
				}

				buttonIdList.ValueListItems.Add(buttonId, itemText);
			}
		}

		/// <summary>
		/// Switches a value list between text-only and text-with-picture according to the View tool
		/// named View + menuName + Id. Example: ("Event", "FootControlEvent") reads ViewEventId and
		/// changes FootControlEventIdList. A checked tool selects DisplayText.
		/// </summary>
		private void SetValueListDisplayType(string menuName, string listPrefix)
		{
			Trace.Function();
			Infragistics.Win.UltraWinToolbars.StateButtonTool tool = (Infragistics.Win.UltraWinToolbars.StateButtonTool)UToolbarMgr.Tools["View"+menuName+"Id"];
			ValueList list = this.ButtonEditGrid.DisplayLayout.ValueLists[listPrefix+"IdList"];
			if(tool.Checked)
				list.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayText;
			else
				list.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayTextAndPicture;

			// force a refresh
			this.ButtonEditGrid.Refresh();
		}

		/// <summary>
		/// Starts an untitled document from catalogue defaults. The order matters: SelectDevice
		/// loads the rows, FillDeviceSettingsUI copies them into the controls and may mark them
		/// changed, and AcceptChanges clears that. A refused CanClose leaves the current document
		/// untouched.
		/// </summary>
		private void FileNew(int newLFH)
		{
			Trace.Function();

			if(!CanClose())
				return;

			SelectDevice(newLFH);
			FillDeviceSettingsUI();
			EditorDS.AcceptChanges();

			// update the info about the current file
			_FileName = null;

			SetCaption();
			EnableControls();
		}

		/// <summary>
		/// Same sequence as FileNew, but after selecting the connected device's LFH the rows are
		/// overwritten from the device before the controls are filled. It reads
		/// _ConnectedDevices[0], which the download tools reach only when EnableControls found
		/// exactly one connected device.
		/// </summary>
		private void FileNewFromDownload()
		{
			Trace.Function();

			if(!CanClose())
				return;

			Trace.Info("FileNewFromDownload/_ConnectedDevices[0].LFHNumber={0}",
				TransformLFH(_ConnectedDevices[0].LFHNumber));

			SelectDevice(TransformLFH(_ConnectedDevices[0].LFHNumber));

			if(GetDeviceType(_SelectedDevice.LFH) == DeviceType.FootControl)
				DownloadFootControlSettings(_SelectedDevice.LFH);
			else
				DownloadSettings();

			FillDeviceSettingsUI();
			EditorDS.AcceptChanges();

			// update the info about the current file
			_FileName = null;

			SetCaption();
			EnableControls();
		}

		private void FileOpen()
		{
			Trace.Function();

			if(!CanClose())
				return;

			if(OpenFileDlg.ShowDialog(this) == DialogResult.OK)
				DoFileOpen(OpenFileDlg.FileName);
		}

		private void FileOpen(string fileName)
		{
			Trace.Function();

			if(!CanClose())
				return;

			DoFileOpen(fileName);
		}

		/// <summary>
		/// Reads an .smc file into a separate dataset, converts old foot control button names, then
		/// selects the file's device from the catalogue and merges the file's button and option
		/// rows over the defaults. Only LFH and Version are taken from the file's device row.
		/// </summary>
		private void DoFileOpen(string fileName)
		{
			Trace.Function();
			Trace.Info("DoFileOpen/fileName='{0}'", fileName);

			Cursor = Cursors.WaitCursor;
			try
			{
				DeviceConfigDS newEditorDS = new DeviceConfigDS();

				// With constraints off, rows that break the dataset's keys or relations do not
				// stop the read; the schema in the file is ignored in favour of DeviceConfigDS's
				// own.
				newEditorDS.EnforceConstraints = false;
				newEditorDS.ReadXml(fileName, XmlReadMode.IgnoreSchema);

				// A foot control file without Version is treated as the old format; DoFileSave
				// writes Version 1, so files saved here skip the conversion.
				if(GetDeviceType(newEditorDS.Device[0].LFH) == DeviceType.FootControl &&
					newEditorDS.Device[0].IsVersionNull())
				{
					// files in the old format name the pedals instead of numbering them
					switch(newEditorDS.Device[0].LFH)
					{
						// Example for this LFH: ButtonLeft becomes 3 and ButtonRight 1. Any other
						// name aborts the open before SelectDevice, so the current document stays
						// loaded.
						case 0x91A:
							foreach(DeviceConfigDS.ButtonConfigurationRow row in newEditorDS.ButtonConfiguration)
							{
								switch(row.ButtonId)
								{
									case "ButtonLeft":
										row.ButtonId = "3";
										break;
									case "ButtonMiddle":
										row.ButtonId = "4";
										break;
									case "ButtonCenter":
										row.ButtonId = "2";
										break;
									case "ButtonRight":
										row.ButtonId = "1";
										break;
									default:
										MessageBox.Show(this, Globals.GetString("ERROR_OLDFOOTCONTROL_FILE"),
											Globals.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
								}
							}
							break;

						// This LFH knows three pedal names; ButtonMiddle becomes 3 and ButtonRight
						// 2.
						case 0x184C:
							foreach(DeviceConfigDS.ButtonConfigurationRow row in newEditorDS.ButtonConfiguration)
							{
								switch(row.ButtonId)
								{
									case "ButtonLeft":
										row.ButtonId = "1";
										break;
									case "ButtonMiddle":
										row.ButtonId = "3";
										break;
									case "ButtonRight":
										row.ButtonId = "2";
										break;
									default:
										MessageBox.Show(this, Globals.GetString("ERROR_OLDFOOTCONTROL_FILE"),
											Globals.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
								}
							}
							break;

						default:
							MessageBox.Show(this, Globals.GetString("ERROR_OLDFOOTCONTROL_FILE"),
								Globals.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
					}
				}

				SelectDevice(newEditorDS.Device[0].LFH);

				// An LFH missing from the catalogue leaves nothing selected and the editor empty.
				if(_SelectedDevice == null)
				{
					EnableControls();
					return;
				}

				// Merge matches rows by primary key, so file rows replace the catalogue defaults
				// with the same keys and any others are added.
				EditorDS.Merge(newEditorDS.ButtonConfiguration);
				EditorDS.Merge(newEditorDS.DeviceConfiguration);

				FillDeviceSettingsUI();

				EditorDS.AcceptChanges();

				this._FileName = fileName;
				AddRecentFile(this._FileName);

				SetCaption();
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			// The returns inside the try block and any exception skip this call.
			EnableControls();
		}

		private void FileSave()
		{
			Trace.Function();

			if(_FileName == null)
				FileSaveAs();
			else
				DoFileSave(_FileName);
		}

		private void FileSaveAs()
		{
			Trace.Function();

			if(SaveFileDlg.ShowDialog(this) == DialogResult.OK)
			{
				DoFileSave(SaveFileDlg.FileName);
				// DoFileSave has already set _FileName to the chosen path, so this records the new
				// path. A cancelled dialog changes nothing.
				AddRecentFile(_FileName);
			}
		}

		/// <summary>
		/// Writes a copy rather than EditorDS itself: the selected catalogue row and the edited
		/// tables go into a fresh dataset, the device row's Name and ImageName are cleared and
		/// Version set to 1, then XML is written without schema. DoFileOpen restores the cleared
		/// values from the catalogue.
		/// </summary>
		private void DoFileSave(string fileName)
		{
			Trace.Function();
			Trace.Info("DoFileSave/fileName='{0}'", fileName);

			Cursor = Cursors.WaitCursor;
			try
			{
				// update all the data
				UpdateData();

				DeviceConfigDS newEditorDS = new DeviceConfigDS();
				newEditorDS.Merge(new DataRow[] { _SelectedDevice });
				newEditorDS.Merge(this.EditorDS.ButtonConfiguration);
				newEditorDS.Merge(this.EditorDS.DeviceConfiguration);

				// prepare the dataset
				newEditorDS.EnforceConstraints = false;
				// The cleared columns hold DBNull, which WriteXml leaves out of the file.
				newEditorDS.Device[0]["Name"] = System.DBNull.Value;
				newEditorDS.Device[0]["ImageName"] = System.DBNull.Value;
				newEditorDS.Device[0]["Version"] = 1;

				newEditorDS.WriteXml(fileName, XmlWriteMode.IgnoreSchema);

				// the data is saved now so update the flag
				this._FileName = fileName;
				SetCaption();

				EnableControls();

				// Accepted only after the write succeeds; if WriteXml throws, the edits stay
				// pending and CanClose still asks.
				EditorDS.AcceptChanges();
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Gate before any action that replaces the document or closes the form. UpdateData first
		/// flushes pending grid and binding edits so HasChanges sees them. Returns false only when
		/// there are changes and the user does not answer Yes; No is the default button.
		/// </summary>
		private bool CanClose()
		{
			Trace.Function();

			// first update all the data
			UpdateData();

			if(EditorDS.HasChanges())
			{
				if(MessageBox.Show(this, Globals.GetString("CONFIRM_DISCARD_CHANGES"), Globals.MessageBoxCaption,
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Uses the UNTITLED string for a new document, otherwise the file name without its folder,
		/// inside the CAPTION format string.
		/// </summary>
		private void SetCaption()
		{
			Trace.Function();
			string fileName;
			if(_FileName == null)
				fileName = Globals.GetString("UNTITLED");
			else
				fileName = System.IO.Path.GetFileName(_FileName);

			this.Text = Globals.GetString("CAPTION", fileName);
		}
		#endregion

		#region Download/upload SpeechMike settings
		/// <summary>
		/// Same sequence as FileNewFromDownload for a foot control chosen from the download list,
		/// with the LFH taken from the menu item rather than from a connected device.
		/// </summary>
		private void FileDownloadFootControlSettings(int LFH)
		{
			Trace.Function();

			if(!this.CanClose())
				return;

			this.SelectDevice(LFH);
			this.DownloadFootControlSettings(LFH);
			this.FillDeviceSettingsUI();
			EditorDS.AcceptChanges();

			// update the info about the current file
			_FileName = null;

			SetCaption();
			EnableControls();
		}

		private bool IsDeviceConnected
		{
			get
			{
				// _ConnectedDevices is null rather than empty when nothing usable is connected, so
				// the null check carries most of the test.
				return this._ConnectedDevices != null && this._ConnectedDevices.Length > 0;
			}
		}

		/// <summary>
		/// returns true if all the connected SpeechMike(s) are of same
		/// type (= LFH).
		/// </summary>
		private bool SameLFHDeviceConnected
		{
			get
			{
				Trace.Function();
				if(!this.IsDeviceConnected)
					return false;

				// check whether LFH of all devices connected is the same
				int LFH = TransformLFH(_ConnectedDevices[0].LFHNumber);
				for(int i = 1; i < this._ConnectedDevices.Length; i++)
				{
					if(TransformLFH(_ConnectedDevices[i].LFHNumber) != LFH)
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Asks the control for every device, keeps only those of type SpeechMike2 or FootControl,
		/// and copies them into a right-sized _ConnectedDevices array. EnableTrackballSensitivity
		/// is recomputed for each kept device, so the last kept device decides it.
		/// </summary>
		private void RefreshDeviceInfoList()
		{
			Trace.Function();
			int connectedDeviceCount = _SpMikeCtrl.get_NumberOfDevices(0);
			Trace.Info("RefreshDeviceInfoList/connectedDeviceCount={0}", connectedDeviceCount);

			// create an array with the SpMikeCtrl Info objects
			CSpmDeviceInfo[] tmpDevices = new CSpmDeviceInfo[connectedDeviceCount];

			int k = 0;
			for(int i = 0; i < connectedDeviceCount; i++)
			{
				CSpmDeviceInfo deviceInfo = _SpMikeCtrl.get_DeviceInfo(i);
				// LFHNumber passes through TransformLFH so old firmware values match the
				// catalogue.
				DeviceType dt = GetDeviceType(TransformLFH(deviceInfo.LFHNumber));
				if(dt == DeviceType.SpeechMike2 || dt == DeviceType.FootControl)
				{
					tmpDevices[k] = deviceInfo;
					k++;

					// figure out whether to enable the trackball speed slider
					System.Version version = new System.Version(FormatFirmwareVersion(deviceInfo.FirmwareVersion));
						
					// Example: a firmware value of 265 formats as 01.09, which System.Version
					// reads as 1.9, so the slider is enabled; 264 gives 01.08 and disables it.
					this.EnableTrackballSensitivity = version >= new System.Version("1.9");
				}
			}

			if(k != 0)
			{
				_ConnectedDevices = new CSpmDeviceInfo[k];
				for(int i = 0; i < k; i++)
				{
					_ConnectedDevices[i] = tmpDevices[i];
					
					Trace.Info("RefreshDeviceInfoList/i={0};_ConnectedDevices[i].LFHNumber={1}", i,
						TransformLFH(_ConnectedDevices[i].LFHNumber));
				}
			}
			else
			{
				_ConnectedDevices = null;
			}
		}

		// Converts the passed LFH to the Enum DeviceType value.
		private DeviceType GetDeviceType(int LFH)
		{
			// Plain decimal LFH values; anything not listed, including 0, is Other. The hex
			// constants used elsewhere fall in these lists: 0x91A is 2330, 0x1844 is 6212 and
			// 0x184C is 6220, and the barcode LFHs 0x14A0, 0x14A2 and 0x14A4 are 5280, 5282 and
			// 5284.
			switch(LFH)
			{
				case 5260:
				case 5262:
				case 5270:
				case 5272:
				case 5274:
				case 5276:
				case 5280:
				case 5282:
				case 5284:
				
				return DeviceType.SpeechMike2;

				case 2310:
				case 2320:
				case 2330:
				case 6212:
				case 6220:

				return DeviceType.FootControl;
			}
			
			return DeviceType.Other;
		}
		
		// Formats the firmware version number as "xx.yy" from its four hex digits.
		private string FormatFirmwareVersion(string deviceInfoFirmwareVersion)
		{
			// Example: "265" parses to 265, which is 0109 as four hex digits, giving "01.09". The
			// input must be decimal text within Int16 range.
			short firmwareVersionNumber = Convert.ToInt16(deviceInfoFirmwareVersion);
			string firmwareVersion = firmwareVersionNumber.ToString("x4");
			return string.Format("{0}.{1}", firmwareVersion.Substring(0, 2),
				firmwareVersion.Substring(2, 2));
		}

		/// <summary>
		/// Rebuilds _ConnectedDevices, then writes a summary to the DevicePanel status panel and
		/// its tool tip: one device line with a count suffix when all share an LFH, a generic text
		/// with one tool tip line per device when they differ, or the no-device text.
		/// </summary>
		private void ShowDeviceInfo()
		{
			Trace.Function();
			this.RefreshDeviceInfoList();
			{
				// Show connected device in status bar.
				string connectedDevice = string.Empty;
				string toolTipText = string.Empty;

				if(this.IsDeviceConnected)
				{
					if(SameLFHDeviceConnected)
					{
						// All devices are from the same type
						// so it's not a problem and this makes the strings look cleaner.
						int LFH = TransformLFH(_ConnectedDevices[0].LFHNumber);
						DeviceConfigDS.DeviceRow device = Globals.DeviceConfiguration.Device.FindByLFH(LFH);
						
						// An LFH missing from the catalogue throws before the status bar is
						// updated, leaving the previous text; callers catch and report it, with
						// _ConnectedDevices already refreshed.
						if(device == null)
							throw new Exception(Globals.GetString("UNKNOWN_DEVICE", LFH));
						
						connectedDevice = Globals.GetString("DEVICE_STRING_WITH_FIRMWARE",
							device.Name, LFH, FormatFirmwareVersion(_ConnectedDevices[0].FirmwareVersion));
										
						// Example: three identical devices append " (3)" to the line.
						if(_ConnectedDevices.Length > 1)
							connectedDevice += string.Format(" ({0})", _ConnectedDevices.Length);

						toolTipText = connectedDevice;
					}
					else
					{
						// Show for every device that is connected its own row.
						connectedDevice = Globals.GetString("STATUS_DIFFERENT_DEVICES_CONNECTED");
						foreach (CSpmDeviceInfo deviceInfo in _ConnectedDevices)
						{
							if (toolTipText.Length > 0)
								toolTipText += "\n";

							int LFH = TransformLFH(deviceInfo.LFHNumber);
							DeviceConfigDS.DeviceRow device = Globals.DeviceConfiguration.Device.FindByLFH(LFH);
							if(device == null)
								throw new Exception(Globals.GetString("UNKNOWN_DEVICE", LFH));

							toolTipText += Globals.GetString("DEVICE_STRING_WITH_FIRMWARE",
								device.Name, LFH, FormatFirmwareVersion(deviceInfo.FirmwareVersion));
						}
					}
				}
				else
				{
					connectedDevice = Globals.GetString("STATUS_NO_DEVICE_CONNECTED");
					toolTipText = connectedDevice;
				}

				UStatusBar.Panels["DevicePanel"].Text = connectedDevice;
				UStatusBar.Panels["DevicePanel"].ToolTipText = toolTipText;
			}
		}

		/// <summary>
		/// Connect and disconnect both refresh the device list and the enable states; the device id
		/// argument is not used.
		/// </summary>
		private void SpMikeCtrl_SPMEventDeviceConnected(int lDeviceID)
		{
			try
			{
				Trace.Function();
				this.ShowDeviceInfo();
				this.EnableControls();
			}
			catch(Exception ex)
			{
				Trace.Exception(ex, "SpMikeCtrl.SPMEventDeviceConnected");
				Globals.ShowErrorMessage(ex);
			}
		}

		private void SpMikeCtrl_SPMEventDeviceDisconnected(int lDeviceID)
		{
			try
			{
				Trace.Function();

				this.ShowDeviceInfo();
				this.EnableControls();
			}
			catch(Exception ex)
			{
				Trace.Exception(ex, "SpMikeCtrl.SPMEventDeviceDisconnected");
				Globals.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Writes EditorDS to every connected device, after a confirmation when more than one is
		/// connected. For each device every button row's mapping and barcode flag are set, then the
		/// option flags, and the trackball speed only when that device's firmware is 1.9 or later.
		/// </summary>
		private void UploadSettings()
		{
			Trace.Function();

			// Only an explicit No aborts; the message is formatted with the first device's LFH.
			if(this._ConnectedDevices.Length > 1)
			{
				if(MessageBox.Show(this, Globals.GetString("UPLOAD_TO_MULTIPLE_DEVICES",
					TransformLFH(_ConnectedDevices[0].LFHNumber)), Globals.MessageBoxCaption,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2) == DialogResult.No)
					return;
			}

			Cursor = Cursors.WaitCursor;
			try
			{
				// update all the data
				this.UpdateData();

				// now upload the data
				for(int j = 0; j < this._ConnectedDevices.Length; j++)
				{
					int instanceID = _ConnectedDevices[j].InstanceID;

					// upload the button configuration
					foreach(DeviceConfigDS.ButtonConfigurationRow buttonRow in this.EditorDS.ButtonConfiguration)
					{
						// ButtonId and EventId are stored without their enum prefixes, so spm and
						// spmEvent are added back. Enum.Parse throws ArgumentException for a name
						// the enum lacks, which ends the upload with earlier writes already made.
						spmSpeechMikeButtons buttonId = (spmSpeechMikeButtons)Enum.Parse(typeof(spmSpeechMikeButtons),
							"spm" + buttonRow.ButtonId);
						spmConfigurationEvents eventId = (spmConfigurationEvents)Enum.Parse(typeof(spmConfigurationEvents),
							"spmEvent" + buttonRow.EventId);

						_SpMikeCtrl.SetButtonEvent(instanceID, buttonId, eventId);

						_SpMikeCtrl.SetBarcodeTriggerButton(instanceID, buttonId, buttonRow.MapBarcode);
					}

					// upload the device options
					DeviceConfigDS.DeviceConfigurationRow deviceConfiguration = this.EditorDS.DeviceConfiguration[0];

					_SpMikeCtrl.set_ScrollWheel(instanceID, deviceConfiguration.EnableScrollWheel);
					_SpMikeCtrl.set_ScrollWheelVolume(instanceID, deviceConfiguration.EnableScrollWheelVolumeControl);
					_SpMikeCtrl.set_Trackball(instanceID, deviceConfiguration.EnableTrackball);
					_SpMikeCtrl.set_SwitchClicks(instanceID, deviceConfiguration.EnableButtonClickSuppression);
					// The row stores StandardPowerMode, so it is negated for the low-power setter,
					// matching DownloadSettings.
					_SpMikeCtrl.set_LowPowerMode(instanceID, !deviceConfiguration.StandardPowerMode);
					_SpMikeCtrl.set_Lock(instanceID, deviceConfiguration.LockDeviceSettings);
					_SpMikeCtrl.set_BarcodeMode(instanceID, deviceConfiguration.BarcodeScanModeHIDEvent ? spmBarcodeMode.spmBarcodeModeHIDEvents : spmBarcodeMode.spmBarcodeModeHIDCode);

					// Only set the trackball speed if the firmware supports it.
					CSpmDeviceInfo foundDevice = _SpMikeCtrl.get_DeviceInfoFromId(instanceID);
					System.Version version = new System.Version(FormatFirmwareVersion(foundDevice.FirmwareVersion));

					if(version >= new System.Version("1.9"))
						_SpMikeCtrl.set_TrackballSensitivity(instanceID, (spmTrackballSensitivity)deviceConfiguration.TrackballSpeed);
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Fills the rows already in EditorDS from _ConnectedDevices[0]; only ButtonIds the
		/// catalogue defined are read, so SelectDevice must run first. Barcode trigger flags and
		/// all options, trackball speed included, are read back.
		/// </summary>
		private void DownloadSettings()
		{
			Trace.Function();
			int instanceID = _ConnectedDevices[0].InstanceID;

			// download the button configuration
			foreach(DeviceConfigDS.ButtonConfigurationRow buttonRow in this.EditorDS.ButtonConfiguration)
			{
				spmSpeechMikeButtons buttonId = (spmSpeechMikeButtons)Enum.Parse(typeof(spmSpeechMikeButtons),
					"spm" + buttonRow.ButtonId);
				spmConfigurationEvents eventId;
				_SpMikeCtrl.GetButtonEvent(instanceID, buttonId, out eventId);
				// Substring(8) strips spmEvent, the inverse of the prefix UploadSettings adds.
				string foundEventId = eventId.ToString().Substring(8);

				buttonRow.EventId = foundEventId;

				bool result;
				_SpMikeCtrl.GetBarcodeTriggerButton(instanceID, buttonId, out result);
				buttonRow.MapBarcode = result;
			}

			// download the device options
			DeviceConfigDS.DeviceConfigurationRow deviceConfiguration = this.EditorDS.DeviceConfiguration[0];

			deviceConfiguration.EnableScrollWheel = _SpMikeCtrl.get_ScrollWheel(instanceID);
			deviceConfiguration.EnableScrollWheelVolumeControl = _SpMikeCtrl.get_ScrollWheelVolume(instanceID);
			deviceConfiguration.EnableTrackball = _SpMikeCtrl.get_Trackball(instanceID);
			deviceConfiguration.EnableButtonClickSuppression = _SpMikeCtrl.get_SwitchClicks(instanceID);
			deviceConfiguration.StandardPowerMode = !(_SpMikeCtrl.get_LowPowerMode(instanceID));
			deviceConfiguration.LockDeviceSettings = (_SpMikeCtrl.get_Lock(instanceID));
			deviceConfiguration.BarcodeScanModeHIDEvent = _SpMikeCtrl.get_BarcodeMode(instanceID) == spmBarcodeMode.spmBarcodeModeHIDEvents ? true : false;
			deviceConfiguration.TrackballSpeed = (int)_SpMikeCtrl.get_TrackballSensitivity(instanceID);
		}

		/// <summary>
		/// Highlights picture buttons live as device buttons are pressed. Events are ignored unless
		/// the sending device is in _ConnectedDevices, exactly one device is connected and its LFH
		/// equals the selected one. The raw event is mapped through _EventMapList, and MarkButton
		/// selects on press and deselects on release.
		/// </summary>
		private void SpMikeCtrl_SPMEventButton(int lDeviceID, spmControlDeviceEvent EventId)
		{
			try
			{
				Trace.Function();
				if(this._ConnectedDevices == null)
					return;

				// determine whether the device generating this event is currently connected
				bool CorrectDeviceConnected = false;
				int j;
				for(j = 0; j < this._ConnectedDevices.Length; j++)
				{
					if(_ConnectedDevices[j].InstanceID == lDeviceID)
					{
						CorrectDeviceConnected = true;
						break;
					}
				}

				if(!CorrectDeviceConnected)
					return;

				// determine whether the device that was connected the last time is
				// hooked up and whether the correct device is connected
				if(_ConnectedDevices.Length != 1 || this._SelectedDevice == null ||
					TransformLFH(_ConnectedDevices[0].LFHNumber) != this._SelectedDevice.LFH)
					return;

				// select mapper for event
				bool pressEvent = false;
				string MappedEventID = string.Empty;
				// An event without a mapper leaves MappedEventID empty and pressEvent false, so
				// MarkButton deselects any rows whose EventId is empty.
				foreach(EventMapper mapper in _EventMapList)
				{
					if(mapper.PressEvent == EventId)
					{
						MappedEventID = mapper.EventId;
						pressEvent = true;
						break;
					}
					else if(mapper.ReleaseEvent == EventId)
					{
						MappedEventID = mapper.EventId;
						pressEvent = false;
						break;
					}
				}

				// update all the data
				this.UpdateData();

				// highlight all buttons assigned to the event
				MarkButton(MappedEventID, pressEvent);
			}
			catch(Exception ex)
			{
				Trace.Exception(ex, "SpMikeCtrl.SPMEventButton");
				Globals.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Selects or clears, with second argument 0, the picture button of every EditorDS button
		/// row mapped to strEventId. With no matching rows, as before any device is loaded, nothing
		/// happens.
		/// </summary>
		private void MarkButton(string strEventId, bool pressEvent)
		{
			foreach(DataRow r in this.EditorDS.ButtonConfiguration.Select(string.Format("EventId = '{0}'", strEventId)))
			{
				DeviceConfigDS.ButtonConfigurationRow row = (DeviceConfigDS.ButtonConfigurationRow)r;
				DeviceConfigDS.DeviceButtonRow deviceButtonRow = GetDeviceButtonByButtonId(this._SelectedDevice.LFH, row.ButtonId);
				
				if(deviceButtonRow != null)
				{
					if(pressEvent)
					{
						DevicePicture.SelectButton(deviceButtonRow.ListPosition, 0);
					}
					else
					{
						DevicePicture.DeselectButton(deviceButtonRow.ListPosition, 0);
					}
				}
			}
		}

		/// <summary>
		/// Reads pedal assignments from the device control. The device id enum name is built from
		/// the decimal LFH, for example spmFootControlLFH2310, and each row's ButtonId must be
		/// numeric text, the form the old-file conversion in DoFileOpen produces.
		/// </summary>
		private void DownloadFootControlSettings(int LFH)
		{
			Trace.Function();
			Cursor = Cursors.WaitCursor;
			try
			{
				spmDeviceID deviceId = (spmDeviceID)Enum.Parse(typeof(spmDeviceID), "spmFootControlLFH" + this._SelectedDevice.LFH.ToString());

				// download the button configuration
				foreach(DeviceConfigDS.ButtonConfigurationRow buttonRow in this.EditorDS.ButtonConfiguration)
				{
					int buttonId = Convert.ToInt32(buttonRow.ButtonId);
					spmControlDeviceEvent buttonEvent;

					_SpMikeCtrl.GetFootControlPedalMessage(deviceId, buttonId, out buttonEvent);
					// Example: spmFootControlButton1Pressed becomes FootControlButton1 after
					// dropping spm and Pressed, matching the ids Init put into
					// FootControlEventIdList.
					string foundEventId = buttonEvent.ToString().Substring(3);
					
					if(foundEventId.EndsWith("Pressed"))
						foundEventId = foundEventId.Substring(0, foundEventId.Length - 7);
					
					buttonRow.EventId = foundEventId;
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Inverse of DownloadFootControlSettings: flushes edits, then sends spm + EventId +
		/// Pressed for each pedal row to the device id built from the decimal LFH.
		/// </summary>
		private void UploadFootControlSettings()
		{
			Trace.Function();

			Cursor = Cursors.WaitCursor;
			try
			{
				// update all the data
				this.UpdateData();

				// now upload the data
				spmDeviceID deviceId = (spmDeviceID)Enum.Parse(typeof(spmDeviceID), "spmFootControlLFH" + this._SelectedDevice.LFH.ToString());

				// upload the button configuration
				foreach(DeviceConfigDS.ButtonConfigurationRow buttonRow in this.EditorDS.ButtonConfiguration)
				{
					int buttonId = Convert.ToInt32(buttonRow.ButtonId);
					spmControlDeviceEvent eventId = (spmControlDeviceEvent)Enum.Parse(typeof(spmControlDeviceEvent), "spm" + buttonRow.EventId + "Pressed");

					_SpMikeCtrl.SetFootControlPedalMessage(deviceId, buttonId, eventId);

					// For LFH 0x184C, which TransformLFH also reports for devices returning
					// 0x1844, each pedal is written a second time to a fixed device id value.
					if (_SelectedDevice.LFH == 0x184C)
						_SpMikeCtrl.SetFootControlPedalMessage((spmDeviceID)0x18440911,
							buttonId, eventId);
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
		#endregion

		#region Mouse hook
		/// <summary>
		/// Static, so it is shared by every instance of the form; InitMouseHook sets it and Dispose
		/// unhooks it.
		/// </summary>
		private static int hHook;

		/// <summary>
		/// Win32 hook type and mouse message identifiers as defined by the Windows API.
		/// </summary>
		private const int WH_MOUSE=7;
		private const int WM_LBUTTONDOWN=0x0201;
		private const int WM_LBUTTONUP=0x0202;  
		private const int WM_LBUTTONDBLCLK=0x0203;
		private const int WM_RBUTTONDOWN=0x0204;
		private const int WM_RBUTTONUP=0x0205;
		private const int WM_RBUTTONDBLCLK=0x0206;
		private const int WM_MBUTTONDOWN=0x0207;
		private const int WM_MBUTTONUP=0x0208;
		private const int WM_MBUTTONDBLCLK=0x0209;

		[DllImport("user32.dll",CharSet=CharSet.Auto,CallingConvention=CallingConvention.StdCall)] 
		private static extern int SetWindowsHookEx(int idHook,HookProcDelegate lpfn,IntPtr hInstance,int threadId);

		[DllImport("user32.dll",CharSet=CharSet.Auto,CallingConvention=CallingConvention.StdCall)]
		private static extern bool UnhookWindowsHookEx(int idHook);

		[DllImport("user32.dll",CharSet=CharSet.Auto,CallingConvention=CallingConvention.StdCall)] 
		private static extern int CallNextHookEx(int idHook,int nCode,IntPtr wParam,IntPtr lParam);

		private delegate int HookProcDelegate(int nCode, IntPtr wParam, IntPtr lParam);
		private HookProcDelegate _MouseHookProc;

		// Initializes the hook to capture the mouse interactions of this thread.
		private void InitMouseHook()
		{
			_MouseHookProc = new HookProcDelegate(this.MouseHookProc);
			// The delegate is kept in the _MouseHookProc field because native code holds only a
			// function pointer to it. A delegate referenced nowhere else could be collected while
			// the hook is still installed. A zero module handle together with the current thread
			// id installs a thread-local WH_MOUSE hook, so only mouse messages of this UI thread
			// reach MouseHookProc.
			hHook = MainForm.SetWindowsHookEx(WH_MOUSE, _MouseHookProc, IntPtr.Zero, AppDomain.GetCurrentThreadId());
		}

		// Called for every mouse message of this thread.
		private int MouseHookProc(int nCode,IntPtr wParam,IntPtr lParam)
		{
			// Per the hook contract, negative codes are passed on without processing.
			if(nCode<0)
				return CallNextHookEx(hHook,nCode,wParam,lParam);

			// For a WH_MOUSE hook, wParam carries the mouse message identifier.
			Int32 code = wParam.ToInt32();
			switch (code)
			{
				// A double click counts as a press.
				case WM_LBUTTONDOWN:
				case WM_LBUTTONDBLCLK:
					// Mouse clicks map to the same event names buttons are configured with, so a
					// click highlights every picture button configured to send that mouse event.
					MarkButton("MouseButtonLeft", true);
					break;
				case WM_LBUTTONUP:
					MarkButton("MouseButtonLeft", false);
					break;
				case WM_RBUTTONDOWN:
				case WM_RBUTTONDBLCLK:
					MarkButton("MouseButtonRight", true);
					break;
				case WM_RBUTTONUP:
					MarkButton("MouseButtonRight", false);
					break;
				case WM_MBUTTONDOWN:
				case WM_MBUTTONDBLCLK:
					MarkButton("ScrollWheelButton", true);
					break;
				case WM_MBUTTONUP:
					MarkButton("ScrollWheelButton", false);
					break;
			}
			
				// Every message is passed on after marking, so the hook does not swallow input.
				return CallNextHookEx(hHook, nCode, wParam, lParam);
			
		}

		#endregion

		private void MouseOptionsGroup_Enter(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Writes only when becoming checked, mapping each mouse button row to its own event;
		/// LeftHandedRadio_CheckedChanged swaps them instead. Missing rows are skipped.
		/// </summary>
		private void RightHandedRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!RightHandedRadio.Checked)
				return;

			// Right hand mouse is default if none have been set.
			DeviceConfigDS.ButtonConfigurationRow row = this.EditorDS.ButtonConfiguration.FindByLFHButtonId(_SelectedDevice.LFH, "MouseButtonLeft");
			if(row != null)
			{
				row.EventId = "MouseButtonLeft";
			}
			row = this.EditorDS.ButtonConfiguration.FindByLFHButtonId(_SelectedDevice.LFH, "MouseButtonRight");
			if(row != null)
			{
				row.EventId = "MouseButtonRight";
			}
		}

		private void LeftHandedRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!LeftHandedRadio.Checked)
				return;

			DeviceConfigDS.ButtonConfigurationRow row = this.EditorDS.ButtonConfiguration.FindByLFHButtonId(_SelectedDevice.LFH, "MouseButtonLeft");
			if(row != null)
			{
				row.EventId = "MouseButtonRight";
			}
			row = this.EditorDS.ButtonConfiguration.FindByLFHButtonId(_SelectedDevice.LFH, "MouseButtonRight");
			if(row != null)
			{
				row.EventId = "MouseButtonLeft";
			}
		}

		/// <summary>
		/// Sets the ButtonUnderneath2 row to the left mouse event when checked; the right-button
		/// radio does the same with MouseButtonRight.
		/// </summary>
		private void LeftMouseBottomButtonRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!LeftMouseBottomButtonRadio.Checked)
				return;

			DeviceConfigDS.ButtonConfigurationRow row = this.EditorDS.ButtonConfiguration.FindByLFHButtonId(_SelectedDevice.LFH, "ButtonUnderneath2");
			if(row != null)
			{
				row.EventId = "MouseButtonLeft";
			}
		}

		private void RightMouseBottomButtonRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!RightMouseBottomButtonRadio.Checked)
				return;

			DeviceConfigDS.ButtonConfigurationRow row = this.EditorDS.ButtonConfiguration.FindByLFHButtonId(_SelectedDevice.LFH, "ButtonUnderneath2");
			if(row != null)
			{
				row.EventId = "MouseButtonRight";
			}
		}

		/// <summary>
		/// Writes false whenever this radio's state changes, without reading Checked; the event
		/// radio writes true the same way.
		/// </summary>
		private void ScanModeKeyboardRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			DeviceConfigDS.DeviceConfigurationRow deviceConfigurationRow = this.EditorDS.DeviceConfiguration[0];
			deviceConfigurationRow.BarcodeScanModeHIDEvent = false;
		}

		private void ScanModeEventRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			DeviceConfigDS.DeviceConfigurationRow deviceConfigurationRow = this.EditorDS.DeviceConfiguration[0];
			deviceConfigurationRow.BarcodeScanModeHIDEvent = true;
		}

		/// <summary>
		/// Bridges between LFH from files, and connected devices with old firmware.
		/// </summary>
		/// <param name="LFH">LFH of the device.</param>
		/// <returns>'Standard' LFH of the device.</returns>
		private int TransformLFH(int LFH)
		{
			// Older footpedal firmware returns a different LFH.
			if (LFH == 0x1844)
			{
				// Every read of LFHNumber in this class passes through here, so 0x1844 never
				// reaches FindByLFH, GetDeviceType or the LFH comparisons.
				return 0x184C;
			}
			
			return LFH;
		}

		/// <summary>
		/// Pairs one EventId string with the press and release event of one device button; used
		/// only by the _EventMapList table.
		/// </summary>
		private class EventMapper
		{
			public EventMapper(string eventId, spmControlDeviceEvent pressEvent,
				spmControlDeviceEvent releaseEvent)
			{
				this._EventId	  = eventId;
				this._PressEvent   = pressEvent;
				this._ReleaseEvent = releaseEvent;
			}

			public string EventId
			{
				set
				{
					_EventId = value;
				}
				get
				{
					return _EventId;
				}
			}

			public spmControlDeviceEvent PressEvent
			{
				set
				{
					_PressEvent = value;
				}
				get
				{
					return _PressEvent;
				}
			}

			public spmControlDeviceEvent ReleaseEvent
			{
				set
				{
					_ReleaseEvent = value;
				}
				get
				{
					return _ReleaseEvent;
				}
			}

			/// <summary>
			/// Backing storage of the properties above, public as well; _EventId starts as an empty
			/// string.
			/// </summary>
			public string _EventId = "";
			public spmControlDeviceEvent _PressEvent;
			public spmControlDeviceEvent _ReleaseEvent;
		}

		/// <summary>
		/// Created in InitSpMikeCtrl; every device query and write goes through this object.
		/// </summary>
		private SpeechMikeControlClass _SpMikeCtrl;
		/// <summary>
		/// Connected devices of a known type in the order the control reports them; null when there
		/// are none, never an empty array.
		/// </summary>
		private CSpmDeviceInfo[] _ConnectedDevices;
	}
}
