using System.Windows.Forms;

namespace DeviceConfiguration
{
	/// <summary>
	/// The base class of the application's main window.
	/// </summary>
	public class FormBase : Form
	{
	}
}
