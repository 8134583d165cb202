using System;
using System.Threading;
using System.Windows.Forms;

namespace DeviceConfiguration
{
	/// <summary>
	/// The main application.
	/// </summary>
	public abstract class Startup
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main( string[] args )
		{
		    // Trace.Write uses this thread name as the log tag for the UI thread instead of its
		    // numeric thread ID.
		    Thread.CurrentThread.Name = "Main";

            // Add the event handler for handling UI thread exceptions to the event.
		    Application.ThreadException += Application_ThreadException;

			try
			{
                // Must run before any other Trace call; until then _Enabled is false and every
                // trace call writes nothing.
                Trace.Init();
			    Trace.Function();

				Form form = new MainForm();

				// start the application in a new message loop
				Application.Run( form );
			}
			catch( Exception ex )
			{
				Trace.Exception( ex, "Main.Startup" );

				Globals.ShowErrorMessage( ex );
			}

		}

        /// <summary>
        /// Handles UI thread exceptions thrown from the entire application.
        /// </summary>
		private static void Application_ThreadException( object sender, ThreadExceptionEventArgs e )
		{
            try
            {
                Trace.Exception(e.Exception, "Application_ThreadException");

                Globals.ShowErrorMessage(e.Exception);
            }
            catch (Exception ex)
            {
                string message = String.Format("Error occured in error handling. Closing application. Sorry!\n{0}\nOriginal:{1}\n{2}", ex.Message, e.Exception.Message, e.Exception.StackTrace);
                MessageBox.Show(message, "SpeechMikeII Device Configuration");

                // The error handler itself failed, so the process ends here instead of returning
                // to the message loop.
                Environment.Exit(0);
            }
		}

	}
}
