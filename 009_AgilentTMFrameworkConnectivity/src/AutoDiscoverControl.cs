/*
 * Shows an on or off value beside a fixed label by toggling which of two value labels is visible,
 * and can give all three labels one shared tooltip.
 */
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Shows whether automatic discovery is on or off.
    /// </summary>
    public partial class AutoDiscoverControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Starts true, but the constructor never calls the setter, so the labels keep their
        /// designer state until AutoDiscover is first set.
        /// </summary>
        bool m_autoIdentify = true;

        public AutoDiscoverControl()
        {
            InitializeComponent();
        }

        #region Public Properties

        /// <summary>
        /// Gets/Sets whether control shows automatic discovery is on or off.
        /// </summary>
        public bool AutoDiscover {
            get  {
                return m_autoIdentify;
            }
            set {
                m_autoIdentify = value;
                // Each set leaves exactly one of the two value labels visible.
                if (m_autoIdentify) 
                {
                    m_aiValueOnLabel.Visible = true;
                    m_aiValueOffLabel.Visible = false;
                }
                else 
                {
                    m_aiValueOnLabel.Visible = false;
                    m_aiValueOffLabel.Visible = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// Replaces each label's resource tooltip with the same text, so hovering anywhere on the
        /// control shows one tip.
        /// </summary>
        public void SetTip(string tip)
        {
            m_toolTips.SetToolTip(m_aiLabel, tip);
            m_toolTips.SetToolTip(m_aiValueOffLabel, tip);
            m_toolTips.SetToolTip(m_aiValueOnLabel, tip);
        }

    }
}
