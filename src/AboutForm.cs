/*
 * Builds the About dialog in code: a label giving the MessageBoxCaption text and, on a second
 * line, the version of the assembly holding this form, above an OK button. The button's
 * DialogResult ends a ShowDialog call with OK, and as AcceptButton Enter presses it too.
 */
using System.Reflection;
using System.Windows.Forms;

namespace DeviceConfiguration
{
	/// <summary>
	/// Help > About: the program's name and version.
	/// </summary>
	public class AboutForm : Form
	{
		public AboutForm()
		{
			Trace.Function();
			AssemblyName name = Assembly.GetExecutingAssembly().GetName();

			Label infoLbl = new Label();
			infoLbl.Location = new System.Drawing.Point(16, 16);
			infoLbl.Size = new System.Drawing.Size(256, 40);
			infoLbl.Text = string.Format("{0}\nVersion {1}", Globals.MessageBoxCaption, name.Version);

			Button okBtn = new Button();
			okBtn.Location = new System.Drawing.Point(104, 64);
			okBtn.Text = "OK";
			okBtn.DialogResult = DialogResult.OK;

			this.Controls.Add(infoLbl);
			this.Controls.Add(okBtn);
			this.AcceptButton = okBtn;
			this.ClientSize = new System.Drawing.Size(288, 104);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
		}
	}
}
