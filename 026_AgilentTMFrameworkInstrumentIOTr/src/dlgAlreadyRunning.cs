using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Told when IO Monitor is started while another instance runs whose window can't be found.
    /// </summary>
    public class dlgAlreadyRunning : Form
    {
        public dlgAlreadyRunning()
        {
            Label text = new Label();
            Button ok = new Button();
            text.Text = "IO Monitor is already running.";
            text.SetBounds(12, 16, 296, 40);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(233, 64, 75, 24);
            Text = "Agilent IO Monitor";
            ClientSize = new Size(320, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = ok;
            CancelButton = ok;
            Controls.AddRange(new Control[] { text, ok });
        }
    }
}
