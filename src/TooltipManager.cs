using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
	/// <summary>
	/// Shows balloon tips beside controls.
	/// </summary>
	static class TooltipManager
	{
		/// <summary>
		/// Shows a balloon at (x, y) within the control for the given milliseconds. Callers hide a
		/// balloon by turning the tooltip off, so it is turned on again here.
		/// </summary>
		public static void ShowTooltip ( ToolTip toolTip, ToolTipIcon toolTipIcon, string title, string text, Control control, int x, int y, int duration )
		{
			toolTip.Active = true;
			toolTip.IsBalloon = true;
			toolTip.ToolTipIcon = toolTipIcon;
			toolTip.ToolTipTitle = title;
			// Hiding first restarts the balloon when it is already showing for this control.
			toolTip.Hide ( control );
			toolTip.Show ( text, control, x, y, duration );
		}	//end of ShowTooltip
	}	//end of class TooltipManager
}	//end of namespace SecureDataOrganizerApp
