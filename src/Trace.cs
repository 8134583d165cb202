using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Runtime.InteropServices;

namespace DeviceConfiguration
{
	/// <summary>
	/// Provides methods for log file writing. The log files are always placed 
	/// into %LOCALAPPDATA%\DeviceConfiguration
	/// </summary>
	public abstract class Trace
	{
		private static string _FileName;
		private static bool _Enabled;
		private static bool _TraceInfo;
		private static bool _TraceFunction;
		private static object _LockObject;


		#region Init
		/// <summary>
		/// Initialize the information about the log file.
		/// </summary>
		public static void Init()
		{
			_LockObject = new object();
			lock ( _LockObject )
			{
				_Enabled = Globals.GetIniSetting( "EnableTrace", false );
				_TraceInfo = Globals.GetIniSetting( "EnableInfoTrace", false );
				_TraceFunction = Globals.GetIniSetting( "EnableFunctionTrace", false );

				_FileName = Path.Combine(
                    System.Environment.GetFolderPath( System.Environment.SpecialFolder.LocalApplicationData ),
					String.Format( "DeviceConfiguration\\DeviceConfiguration_{0:yyyyMMdd_HHmmss_fff}.log", DateTime.Now ) );

                // Does nothing if the folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(_FileName));
			}

            string info = String.Format("started\nWorkstation : {0}\nOperating System : {1}"
                                   , SystemInformation.ComputerName
                                   , Environment.OSVersion.ToString()
                                );
            // Written only when EnableTrace is set, because Write checks _Enabled.
            Write("INIT", info);
		}
		#endregion

		#region Info ( string text )
		/// <summary>
		/// Writes text into the log file.
		/// </summary>
		/// <param name="info">text to be written</param>
		public static void Info( string info, params object[] infoParameters )
		{
            if (!_Enabled || !_TraceInfo)
                return;

			// The text is always used as a format string, so stray braces throw FormatException
			// even with no parameters.
			info = String.Format(info, infoParameters);

			Write( "INFO", info );
		}
		#endregion

		#region Function()
		/// <summary>
		/// Write a line into the log file with function name, 
		/// class name, namespace name.
		/// </summary>
        /// <threadsafety static="true" instance="true" />
		public static void Function()
		{
            if (!_Enabled || !_TraceFunction)
				return;

			StackTrace stackTrace = new StackTrace( true );
			// Frame 1 is the direct caller, so Function must be called from the method being
			// logged. A helper that calls it would log the helper instead.
			StackFrame stackFrame = stackTrace.GetFrame( 1 );

			MethodBase methodBase = stackFrame.GetMethod();

			string function = String.Format( "{0} @ {1}", methodBase.ToString(), methodBase.DeclaringType.ToString() );

			Write( "FUNC", function );
		}
		#endregion

		#region Exception ( Exception ex, string location )
		/// <summary>
		/// Writes a line into the log file with toString details 
		/// of the exception plus the location where the exception occured.
		/// </summary>
		/// <param name="e">exception</param>
		/// <param name="location">location of the exception</param>
		public static void Exception( Exception e, string location )
		{
            if (!_Enabled)
				return;

			// Output is the location between bars, then the full exception text including its
			// stack trace.
			string info = String.Format( "|{1}| {0}", e.ToString(), location );

			Write( "EXCP", info );
		}
		#endregion

		#region FileName
		/// <summary>
		/// The name of the log file in the user's application data directory.
		/// </summary>
		public static string FileName
		{
			get
			{
				return _FileName;
			}
		}
		#endregion

		#region Write( string info )
		/// <summary>
		/// Write the passed sting to the file. Opens and closes the file each time.
		/// </summary>
		/// <remarks>Trace-Nachricht in die Datei schreiben</remarks>
		private static void Write( string category, string info )
		{
            if (!_Enabled)
				return;

            // Use the thread name, or the thread id if the thread has no name.
            string threadName = Thread.CurrentThread.Name;
            if (threadName == null || threadName.Length == 0)
                threadName = AppDomain.GetCurrentThreadId().ToString();

		    string s = String.Format( "{0:yyyy.MM.dd HH\\:mm\\:ss.fff} [{1}] <{2}> : {3}", DateTime.Now, threadName, category, info );

		    // Serializes appends so lines from different threads never interleave. _LockObject is
		    // set in Init before _Enabled can become true.
		    lock ( _LockObject )
			{
				int sharingViolationCounter = 0;
				while ( true )
				{
					try
					{
						StreamWriter writer = File.AppendText( _FileName );
						writer.WriteLine( s );
						writer.Close();

						break;
					}
					catch ( IOException ex )
					{
						int hResult = Marshal.GetHRForException( ex );

                        // if we got the error message, that the file is locked
						if ( hResult == -2146232800 || hResult == -2147024864 || hResult == -2147024863 )
						{
							// Retries 20 times, 70 ms apart (about 1.4 s), over 21 attempts. After
							// that the line is dropped and tracing stays enabled.
							if ( sharingViolationCounter++ < 20 )
							{
								System.Threading.Thread.Sleep( 70 );
							}
							else
							{
								break;
							}
						}
						else
						{
							Globals.ShowErrorMessage( ex, Globals.GetString("ERROR_LOGGING"));
							// Any other write failure shows the message once and turns tracing off
							// for the rest of the run, so later calls return early.
							_Enabled = false;

							break;
						}
					}
					catch ( Exception e )
					{
						Globals.ShowErrorMessage( e, Globals.GetString("ERROR_LOGGING"));

						_Enabled = false;

						break;
					}
				}
			}
		}

        #endregion
    }
}
