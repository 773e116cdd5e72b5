// Stand-in for DockDotNET, the docking-window library, which no package registry here serves.
// It holds only the members that the program uses. DockWindow is a plain Form: with HideOnClose,
// a close by the user hides the window instead of disposing it (closing the main window still
// closes it). DockType and IsVisible are only kept; nothing docks.
using System.Windows.Forms;

namespace DockDotNET
{
	public enum DockContainerType
	{
		Document
	}

	public class DockWindow : Form
	{
		public DockContainerType DockType { get; set; }

		public bool HideOnClose { get; set; }

		public bool IsVisible { get; set; }

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (HideOnClose && e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}
	}
}
