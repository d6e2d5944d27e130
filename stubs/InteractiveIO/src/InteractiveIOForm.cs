// Stand-in for the Interactive IO program (InteractiveIO.exe) that the main program starts with the selected
// instrument's VISA address as its argument: a window that holds part 025's InteractiveIO control, sets its
// ResourceName from the command line, and connects.
using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO
{
    public class InteractiveIOForm : Form
    {
        private InteractiveIO m_interactiveIO;

        public InteractiveIOForm(string resourceName)
        {
            m_interactiveIO = new InteractiveIO();
            m_interactiveIO.Dock = DockStyle.Fill;
            m_interactiveIO.ResourceName = resourceName;
            ClientSize = m_interactiveIO.Size;
            Controls.Add(m_interactiveIO);
            Text = "Interactive IO - " + resourceName;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_interactiveIO.Connect();
        }

        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new InteractiveIOForm(args.Length > 0 ? args[0] : string.Empty));
        }
    }
}
