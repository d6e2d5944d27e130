using System.Windows.Forms;
using System.Drawing;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Class that contains functions for capturing the width length of a string for a particular textBox
	/// </summary>
	public class MeasureTextBox
	{
		public MeasureTextBox()
		{
		}

		/// <summary>
		/// CreateGraphics creates the control's handle if needed. The measured width is truncated
		/// to int, then compared with the full control width, borders included.
		/// </summary>
		public static bool TextWiderThanBox(TextBox box)
		{
		
			using (Graphics graph = box.CreateGraphics())
			{
				SizeF sizef = new SizeF();

				sizef = graph.MeasureString(box.Text, box.Font);
				if ((int)sizef.Width > box.Size.Width)
				{
					return true;
				}
				else 
				{
					return false;
				}
			}
		}

		public static void UpdateTooltip(TextBox textBox, string defaultTip, ToolTip tipControl)
		{
			bool overflowFlag = TextWiderThanBox(textBox);
			if( overflowFlag )
			{
				// The full text becomes the tooltip only while it does not fit; otherwise the
				// caller's default tip is restored.
				tipControl.SetToolTip(textBox, textBox.Text);
			}
			else
			{
				tipControl.SetToolTip(textBox, defaultTip);
			}
		}
	}
}
