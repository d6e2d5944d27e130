// Stand-in for AboutBoxForm of the maker's internal Windows Forms utility library: the About box
// that IO Monitor, its viewer and the main program fill with a picture, a text and a version.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
    public class AboutBoxForm : Form
    {
        private PictureBox m_pictureBox;
        private Label m_aboutText;
        private Label m_versionInfo;
        private Button m_ok;

        public AboutBoxForm()
        {
            m_pictureBox = new PictureBox();
            m_aboutText = new Label();
            m_versionInfo = new Label();
            m_ok = new Button();

            m_pictureBox.SetBounds(12, 12, 120, 120);
            m_pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            m_aboutText.SetBounds(144, 12, 300, 96);
            m_versionInfo.SetBounds(144, 112, 300, 20);
            m_ok.Text = "OK";
            m_ok.DialogResult = DialogResult.OK;
            m_ok.SetBounds(369, 144, 75, 24);

            ClientSize = new Size(456, 180);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = m_ok;
            CancelButton = m_ok;
            Controls.AddRange(new Control[] { m_pictureBox, m_aboutText, m_versionInfo, m_ok });
        }

        public string AboutText
        {
            get { return m_aboutText.Text; }
            set { m_aboutText.Text = value; }
        }

        public string VersionInfo
        {
            get { return m_versionInfo.Text; }
            set { m_versionInfo.Text = value; }
        }

        public PictureBox PictureBox
        {
            get { return m_pictureBox; }
        }
    }
}
