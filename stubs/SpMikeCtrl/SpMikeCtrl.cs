// Stand-in for the device SDK's interop assembly (PIA.SpMikeCtrl) and the dictation hand-helds and
// foot controls behind it; the SDK and the hardware are a device host that is not rebuilt.
//
// Devices and their memory come from the text file that the environment variable
// DEVICE_STANDIN_FILE names (none attached when it is unset), and what the program writes is saved
// there again. While the program runs, lines on standard input work on the devices. Each line,
// in the file or on standard input, is one of:
//   attach <instanceId> <LFH> <firmware>   a device is attached (firmware as decimal text, 265 = 1.9)
//   detach <instanceId>                    it is removed
//   press <instanceId> <button>            a button is pressed: <button> is a device event such as
//   release <instanceId> <button>          DeviceButtonPlay or FootControlButton1, or MouseLeft,
//                                          MouseRight or MouseMiddle for the device's mouse buttons
//   set <key> <value>                      device memory, as the stand-in saves it
// What was never written reads back as: the event named like the button (else the first event),
// barcode trigger off, options off, keyboard barcode mode, the slowest trackball, and pedal n
// sending FootControlButton<n> (else the first pedal event).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace PIA.SpMikeCtrl
{
	public enum spmConfigurationEvents
	{
		spmEventRecord, spmEventStop, spmEventPlay, spmEventFastForward, spmEventFastRewind, spmEventEOL,
		spmEventInsert, spmEventInstruction, spmEventCommand, spmEventFunction1, spmEventFunction2,
		spmEventFunction3, spmEventFunction4, spmEventMouseButtonLeft, spmEventMouseButtonRight,
		spmEventScrollWheelButton,
	}

	public enum spmSpeechMikeButtons
	{
		spmRecord, spmStop, spmPlay, spmFastRewind, spmFastForward, spmEOL, spmInsert, spmInstruction,
		spmCommand, spmFunction1, spmFunction2, spmSLFastForward, spmSLPlay, spmSLStop, spmSLFastRewind,
		spmMouseButtonLeft, spmMouseButtonRight, spmButtonUnderneath2, spmScrollWheelButton,
	}

	public enum spmControlDeviceEvent
	{
		spmEvent_DeviceButtonFunction1Pressed, spmEvent_DeviceButtonFunction1Released,
		spmEvent_DeviceButtonStopPressed, spmEvent_DeviceButtonStopReleased,
		spmEvent_DeviceButtonPlayPressed, spmEvent_DeviceButtonPlayReleased,
		spmEvent_DeviceButtonFastForwardPressed, spmEvent_DeviceButtonFastForwardReleased,
		spmEvent_DeviceButtonRewindPressed, spmEvent_DeviceButtonRewindReleased,
		spmEvent_DeviceButtonEOLPressed, spmEvent_DeviceButtonEOLReleased,
		spmEvent_DeviceButtonInPressed, spmEvent_DeviceButtonInReleased,
		spmEvent_DeviceButtonFunction2Pressed, spmEvent_DeviceButtonFunction2Released,
		spmEvent_DeviceButtonStatusPressed, spmEvent_DeviceButtonStatusReleased,
		spmEvent_FootControlButtonMiddlePressed, spmEvent_FootControlButtonMiddleReleased,
		spmEvent_FootControlButton1Pressed, spmEvent_FootControlButton1Released,
		spmEvent_FootControlButton2Pressed, spmEvent_FootControlButton2Released,
		spmEvent_FootControlButton3Pressed, spmEvent_FootControlButton3Released,
		spmEvent_FootControlButton4Pressed, spmEvent_FootControlButton4Released,
	}

	public enum spmDeviceID
	{
		spmFootControlLFH2310 = 2310,
		spmFootControlLFH2320 = 2320,
		spmFootControlLFH2330 = 2330,
		spmFootControlLFH6212 = 6212,
		spmFootControlLFH6220 = 6220,
		spmFootControlLFH6220OldFirmware = 0x18440911,
	}

	public enum spmBarcodeMode { spmBarcodeModeHIDCode, spmBarcodeModeHIDEvents }

	public enum spmTrackballSensitivity
	{
		spmTrackballSensitivitySlow, spmTrackballSensitivityMedium, spmTrackballSensitivityFast,
		spmTrackballSensitivityFastest,
	}

	public delegate void SPMEventDeviceConnectedEventHandler(int lDeviceID);
	public delegate void SPMEventDeviceDisconnectedEventHandler(int lDeviceID);
	public delegate void SPMEventButtonEventHandler(int lDeviceID, spmControlDeviceEvent EventId);

	public class CSpmDeviceInfo
	{
		public int InstanceID { get; internal set; }
		public int LFHNumber { get; internal set; }
		public string FirmwareVersion { get; internal set; }
	}

	public class SpeechMikeControlClass
	{
		public const string FileVariable = "DEVICE_STANDIN_FILE";

		private readonly List<CSpmDeviceInfo> _Devices = new List<CSpmDeviceInfo>();
		private readonly SortedDictionary<string, string> _Memory = new SortedDictionary<string, string>();
		private readonly SynchronizationContext _Context;
		private readonly string _FileName = Environment.GetEnvironmentVariable(FileVariable);

		[DllImport("libwinstubs.so")]
		private static extern int StandInMouseMessage(int message);

		public SpeechMikeControlClass()
		{
			_Context = SynchronizationContext.Current ?? new SynchronizationContext();
			if (!string.IsNullOrEmpty(_FileName) && File.Exists(_FileName))
				foreach (string line in File.ReadAllLines(_FileName))
					Apply(line, false);

			Thread reader = new Thread(new ThreadStart(ReadInput));
			reader.IsBackground = true;
			reader.Start();
		}

		public event SPMEventDeviceConnectedEventHandler SPMEventDeviceConnected;
		public event SPMEventDeviceDisconnectedEventHandler SPMEventDeviceDisconnected;
		public event SPMEventButtonEventHandler SPMEventButton;

		#region Input lines

		/// <summary>Works one input line, raising the events it causes.</summary>
		public void HandleLine(string line)
		{
			Apply(line, true);
		}

		private void ReadInput()
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				string text = line;
				_Context.Post(delegate { HandleLine(text); }, null);
			}
		}

		private void Apply(string line, bool raise)
		{
			string[] words = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2 || words[0].StartsWith("#"))
				return;
			int instanceId = words[0] == "set" ? 0 : Convert.ToInt32(words[1]);
			switch (words[0])
			{
				case "attach":
					CSpmDeviceInfo device = new CSpmDeviceInfo();
					device.InstanceID = instanceId;
					device.LFHNumber = Convert.ToInt32(words[2], words[2].StartsWith("0x") ? 16 : 10);
					device.FirmwareVersion = words[3];
					_Devices.RemoveAll(delegate(CSpmDeviceInfo d) { return d.InstanceID == instanceId; });
					_Devices.Add(device);
					if (raise && SPMEventDeviceConnected != null)
						SPMEventDeviceConnected(instanceId);
					break;

				case "detach":
					_Devices.RemoveAll(delegate(CSpmDeviceInfo d) { return d.InstanceID == instanceId; });
					if (raise && SPMEventDeviceDisconnected != null)
						SPMEventDeviceDisconnected(instanceId);
					break;

				case "press":
				case "release":
					Press(instanceId, words[2], words[0] == "press");
					break;

				case "set":
					_Memory[words[1]] = words.Length > 2 ? words[2] : string.Empty;
					break;

				default:
					throw new ArgumentException("Unknown device stand-in line: " + line);
			}
		}

		/// <summary>A mouse button reaches the mouse hook; any other button raises its event.</summary>
		private void Press(int instanceId, string button, bool press)
		{
			switch (button)
			{
				case "MouseLeft":
					StandInMouseMessage(press ? 0x0201 : 0x0202);
					break;
				case "MouseRight":
					StandInMouseMessage(press ? 0x0204 : 0x0205);
					break;
				case "MouseMiddle":
					StandInMouseMessage(press ? 0x0207 : 0x0208);
					break;
				default:
					spmControlDeviceEvent eventId = (spmControlDeviceEvent) Enum.Parse(typeof(spmControlDeviceEvent),
						"spmEvent_" + button + (press ? "Pressed" : "Released"));
					if (SPMEventButton != null)
						SPMEventButton(instanceId, eventId);
					break;
			}
		}

		#endregion

		#region Device memory

		private string Read(string key, string defaultValue)
		{
			string value;
			return _Memory.TryGetValue(key, out value) ? value : defaultValue;
		}

		private void Write(string key, object value)
		{
			_Memory[key] = value.ToString();
			if (string.IsNullOrEmpty(_FileName))
				return;
			List<string> lines = new List<string>();
			foreach (CSpmDeviceInfo device in _Devices)
				lines.Add(string.Format("attach {0} {1} {2}", device.InstanceID, device.LFHNumber, device.FirmwareVersion));
			foreach (KeyValuePair<string, string> entry in _Memory)
				lines.Add(string.Format("set {0} {1}", entry.Key, entry.Value));
			File.WriteAllLines(_FileName, lines.ToArray());
		}

		private bool ReadOption(int instanceId, string option)
		{
			return Convert.ToBoolean(Read(instanceId + "." + option, "False"));
		}

		private void WriteOption(int instanceId, string option, object value)
		{
			Write(instanceId + "." + option, value);
		}

		#endregion

		#region Devices

		public int get_NumberOfDevices(int deviceType)
		{
			return _Devices.Count;
		}

		public CSpmDeviceInfo get_DeviceInfo(int index)
		{
			return _Devices[index];
		}

		public CSpmDeviceInfo get_DeviceInfoFromId(int instanceId)
		{
			return _Devices.Find(delegate(CSpmDeviceInfo d) { return d.InstanceID == instanceId; });
		}

		#endregion

		#region Buttons

		public void SetButtonEvent(int instanceId, spmSpeechMikeButtons button, spmConfigurationEvents eventId)
		{
			Write(instanceId + ".Button." + button, eventId);
		}

		public void GetButtonEvent(int instanceId, spmSpeechMikeButtons button, out spmConfigurationEvents eventId)
		{
			string namedLikeButton = "spmEvent" + button.ToString().Substring(3);
			string defaultEvent = Enum.IsDefined(typeof(spmConfigurationEvents), namedLikeButton) ?
				namedLikeButton : spmConfigurationEvents.spmEventRecord.ToString();
			eventId = (spmConfigurationEvents) Enum.Parse(typeof(spmConfigurationEvents),
				Read(instanceId + ".Button." + button, defaultEvent));
		}

		public void SetBarcodeTriggerButton(int instanceId, spmSpeechMikeButtons button, bool trigger)
		{
			Write(instanceId + ".Barcode." + button, trigger);
		}

		public void GetBarcodeTriggerButton(int instanceId, spmSpeechMikeButtons button, out bool trigger)
		{
			trigger = ReadOption(instanceId, "Barcode." + button);
		}

		public void SetFootControlPedalMessage(spmDeviceID deviceId, int pedal, spmControlDeviceEvent eventId)
		{
			Write(deviceId + ".Pedal" + pedal, eventId);
		}

		public void GetFootControlPedalMessage(spmDeviceID deviceId, int pedal, out spmControlDeviceEvent eventId)
		{
			string pedalEvent = "spmEvent_FootControlButton" + pedal + "Pressed";
			string defaultEvent = Enum.IsDefined(typeof(spmControlDeviceEvent), pedalEvent) ?
				pedalEvent : spmControlDeviceEvent.spmEvent_DeviceButtonFunction1Pressed.ToString();
			eventId = (spmControlDeviceEvent) Enum.Parse(typeof(spmControlDeviceEvent),
				Read(deviceId + ".Pedal" + pedal, defaultEvent));
		}

		#endregion

		#region Options

		public bool get_ScrollWheel(int instanceId) { return ReadOption(instanceId, "ScrollWheel"); }
		public void set_ScrollWheel(int instanceId, bool value) { WriteOption(instanceId, "ScrollWheel", value); }
		public bool get_ScrollWheelVolume(int instanceId) { return ReadOption(instanceId, "ScrollWheelVolume"); }
		public void set_ScrollWheelVolume(int instanceId, bool value) { WriteOption(instanceId, "ScrollWheelVolume", value); }
		public bool get_Trackball(int instanceId) { return ReadOption(instanceId, "Trackball"); }
		public void set_Trackball(int instanceId, bool value) { WriteOption(instanceId, "Trackball", value); }
		public bool get_SwitchClicks(int instanceId) { return ReadOption(instanceId, "SwitchClicks"); }
		public void set_SwitchClicks(int instanceId, bool value) { WriteOption(instanceId, "SwitchClicks", value); }
		public bool get_LowPowerMode(int instanceId) { return ReadOption(instanceId, "LowPowerMode"); }
		public void set_LowPowerMode(int instanceId, bool value) { WriteOption(instanceId, "LowPowerMode", value); }
		public bool get_Lock(int instanceId) { return ReadOption(instanceId, "Lock"); }
		public void set_Lock(int instanceId, bool value) { WriteOption(instanceId, "Lock", value); }

		public spmBarcodeMode get_BarcodeMode(int instanceId)
		{
			return (spmBarcodeMode) Enum.Parse(typeof(spmBarcodeMode),
				Read(instanceId + ".BarcodeMode", spmBarcodeMode.spmBarcodeModeHIDCode.ToString()));
		}

		public void set_BarcodeMode(int instanceId, spmBarcodeMode value)
		{
			WriteOption(instanceId, "BarcodeMode", value);
		}

		public spmTrackballSensitivity get_TrackballSensitivity(int instanceId)
		{
			return (spmTrackballSensitivity) Enum.Parse(typeof(spmTrackballSensitivity),
				Read(instanceId + ".TrackballSensitivity", spmTrackballSensitivity.spmTrackballSensitivitySlow.ToString()));
		}

		public void set_TrackballSensitivity(int instanceId, spmTrackballSensitivity value)
		{
			WriteOption(instanceId, "TrackballSensitivity", value);
		}

		#endregion
	}
}
