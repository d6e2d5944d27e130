// Stand-in for TaskGuideControl of the maker's internal Windows Forms library
// (Agilent.TMFramework.InternalUtils.WinForms): a captioned pane that shows one guide page at a
// time, read from guide definition XML, with links that raise local or URL link events.
//
// Guide definition XML:
//   <TaskGuide>
//     <Page Name="..." Title="...">
//       <Text>...</Text>
//       <Link Action="AddInstrument" Image="AddInstrumentIcon" State="CanAddInstrument">Add an instrument</Link>
//       <Link Action="ShowHelp" HelpKind="HelpTopic" HelpTopic="Explorer">Help</Link>
//       <Link Url="http://...">Web page</Link>
//     </Page>
//     <State Name="(state name)" Page="(page name)" />
//   </TaskGuide>
// CurrentPage takes a state name (or a page name). Pages added later replace pages of the same
// name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Xml;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
    public class TaskGuideControl : UserControl
    {
        private Dictionary<string, XmlElement> m_pages = new Dictionary<string, XmlElement>();
        private Dictionary<string, string> m_states = new Dictionary<string, string>();
        private List<TaskGuideStateItem> m_stateItems = new List<TaskGuideStateItem>();
        private string m_currentPage = string.Empty;
        private string[] m_imageNames = new string[0];
        private ImageList m_imageList;
        private Panel m_captionPanel;
        private Label m_captionLabel;
        private Button m_closeButton;
        private FlowLayoutPanel m_pagePanel;

        public TaskGuideControl()
        {
            m_captionPanel = new Panel();
            m_captionPanel.Dock = DockStyle.Top;
            m_captionPanel.Height = 22;
            m_captionLabel = new Label();
            m_captionLabel.Dock = DockStyle.Fill;
            m_captionLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_closeButton = new Button();
            m_closeButton.Text = "x";
            m_closeButton.Dock = DockStyle.Right;
            m_closeButton.Width = 22;
            m_closeButton.FlatStyle = FlatStyle.Flat;
            m_closeButton.Click += delegate(object sender, EventArgs e)
            {
                if (CloseButtonClicked != null)
                {
                    CloseButtonClicked(this, e);
                }
            };
            m_captionPanel.Controls.Add(m_captionLabel);
            m_captionPanel.Controls.Add(m_closeButton);
            m_pagePanel = new FlowLayoutPanel();
            m_pagePanel.Dock = DockStyle.Fill;
            m_pagePanel.FlowDirection = FlowDirection.TopDown;
            m_pagePanel.WrapContents = false;
            m_pagePanel.AutoScroll = true;
            Controls.Add(m_pagePanel);
            Controls.Add(m_captionPanel);
        }

        public event TaskGuideLocalLinkClickedEventHandler LocalLinkClicked;
        public event TaskGuideUrlLinkClickedEventHandler UrlLinkClicked;
        public event EventHandler CloseButtonClicked;
        /// <summary>
        /// Raised when a page is about to be shown, so that its owner can add more pages first.
        /// </summary>
        public event EventHandler LoadPage;

        public string BackButtonToolTipText { get; set; }
        public string ForwardButtonToolTipText { get; set; }
        public bool NavigatorVisible { get; set; }
        public bool DecorateCaption { get; set; }
        public TaskGuideRenderMode RenderMode { get; set; }

        public string CaptionText
        {
            get { return m_captionLabel.Text; }
            set { m_captionLabel.Text = value; }
        }

        public bool CaptionVisible
        {
            get { return m_captionPanel.Visible; }
            set { m_captionPanel.Visible = value; }
        }

        public Color CaptionBackColor
        {
            get { return m_captionPanel.BackColor; }
            set { m_captionPanel.BackColor = value; }
        }

        public Color CaptionForeColor
        {
            get { return m_captionLabel.ForeColor; }
            set { m_captionLabel.ForeColor = value; }
        }

        public Font CaptionFont
        {
            get { return m_captionLabel.Font; }
            set { m_captionLabel.Font = value; }
        }

        /// <summary>
        /// Names of the images in ImageList, in order; a link's Image attribute names one.
        /// </summary>
        public string[] ImageNames
        {
            get { return m_imageNames; }
            set { m_imageNames = (value != null) ? value : new string[0]; }
        }

        public ImageList ImageList
        {
            get { return m_imageList; }
            set { m_imageList = value; }
        }

        /// <summary>
        /// The state (or page) name shown; setting it raises LoadPage and shows the page.
        /// </summary>
        public string CurrentPage
        {
            get { return m_currentPage; }
            set
            {
                m_currentPage = (value != null) ? value : string.Empty;
                if (m_currentPage.Length > 0 && LoadPage != null)
                {
                    LoadPage(this, EventArgs.Empty);
                }
                ShowPage();
            }
        }

        /// <summary>
        /// Reads guide pages and states from a guide definition stream.
        /// </summary>
        public void AddPages(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            foreach (XmlElement page in doc.DocumentElement.SelectNodes("Page"))
            {
                m_pages[page.GetAttribute("Name")] = page;
            }
            foreach (XmlElement state in doc.DocumentElement.SelectNodes("State"))
            {
                m_states[state.GetAttribute("Name")] = state.GetAttribute("Page");
            }
        }

        public void AddStateItem(TaskGuideStateItem stateItem)
        {
            m_stateItems.Add(stateItem);
        }

        public void ClearStateItems()
        {
            m_stateItems.Clear();
        }

        private bool StateIsTrue(string name)
        {
            foreach (TaskGuideStateItem item in m_stateItems)
            {
                if (item.Name == name)
                {
                    return string.Equals(item.Value, "True", StringComparison.OrdinalIgnoreCase);
                }
            }
            return false;
        }

        private void ShowPage()
        {
            m_pagePanel.SuspendLayout();
            m_pagePanel.Controls.Clear();
            string pageName;
            if (!m_states.TryGetValue(m_currentPage, out pageName))
            {
                pageName = m_currentPage;
            }
            XmlElement page;
            if (m_pages.TryGetValue(pageName, out page))
            {
                Label title = new Label();
                title.AutoSize = true;
                title.Font = new Font(Font, FontStyle.Bold);
                title.ForeColor = Color.Navy;
                title.Text = page.GetAttribute("Title");
                m_pagePanel.Controls.Add(title);
                int itemNumber = 0;
                foreach (XmlElement item in page.ChildNodes.OfType<XmlElement>())
                {
                    if (item.Name == "Text")
                    {
                        Label text = new Label();
                        text.ForeColor = Color.Black;
                        text.MaximumSize = new Size(Math.Max(Width - 20, 100), 0);
                        text.AutoSize = true;
                        text.Text = item.InnerText;
                        m_pagePanel.Controls.Add(text);
                    }
                    else if (item.Name == "Link")
                    {
                        itemNumber++;
                        string state = item.GetAttribute("State");
                        if (state.Length > 0 && !StateIsTrue(state))
                        {
                            continue;
                        }
                        m_pagePanel.Controls.Add(CreateLink(item, itemNumber));
                    }
                }
            }
            m_pagePanel.ResumeLayout();
        }

        private Control CreateLink(XmlElement item, int itemNumber)
        {
            LinkLabel link = new LinkLabel();
            link.AutoSize = true;
            link.MaximumSize = new Size(Math.Max(Width - 40, 100), 0);
            link.Text = item.InnerText;
            // The icon stands in a row beside the link: Mono's label painter would draw a label's
            // own Image under its text, padded or not.
            FlowLayoutPanel row = new FlowLayoutPanel();
            row.AutoSize = true;
            row.WrapContents = false;
            row.Margin = Padding.Empty;
            int imageIndex = Array.IndexOf(m_imageNames, item.GetAttribute("Image"));
            if (m_imageList != null && imageIndex >= 0 && imageIndex < m_imageList.Images.Count)
            {
                PictureBox icon = new PictureBox();
                icon.Image = m_imageList.Images[imageIndex];
                icon.Size = m_imageList.ImageSize;
                row.Controls.Add(icon);
            }
            row.Controls.Add(link);
            string url = item.GetAttribute("Url");
            link.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e)
            {
                if (url.Length > 0)
                {
                    if (UrlLinkClicked != null)
                    {
                        UrlLinkClicked(this, new TaskGuideUrlLinkClickEventArgs(url, itemNumber));
                    }
                }
                else if (LocalLinkClicked != null)
                {
                    string helpKind = item.GetAttribute("HelpKind");
                    LocalLinkClicked(this, new TaskGuideLocalLinkClickEventArgs(
                        (TaskGuideAction)Enum.Parse(typeof(TaskGuideAction), item.GetAttribute("Action")),
                        helpKind.Length > 0 ? (HelpType)Enum.Parse(typeof(HelpType), helpKind) : HelpType.None,
                        item.GetAttribute("HelpTopic"), itemNumber));
                }
            };
            return row;
        }
    }
}
