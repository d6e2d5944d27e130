/*
 * Shows a live list of traced I/O calls in a WinForms user control, with a lower pane that breaks
 * the selected call into its parameters and the bytes of its input and output buffers. Callers
 * push rows in through InsertIntoListView and UpdateListViewAt; each row carries a numeric key in
 * SubItems[8], past the eight visible columns, and that key both orders and identifies rows.
 * Selecting a row raises SelectedMessageIndexChanged, whose handler supplies the detail title and
 * parameter rows; selecting a parameter raises SelectedParameterIndexChanged, whose handler
 * supplies buffer dump rows. IOSettings must be assigned before rows are added, trimmed or
 * settings restored, since those paths read it. With OptimizeSpeed on, repainting and scrolling
 * are batched behind a 500 ms timer.
 */
namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    using Agilent.TMFramework.DevApps;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class IOMonitorControl : UserControl
    {
        /// <summary>
        /// Row position still waiting to be scrolled into view while speed optimization defers
        /// scrolling; -1 means nothing is pending.
        /// </summary>
        private int m_LastPos = -1;
        /// <summary>
        /// Number of rows added or updated since the last timer tick; TimerDisplay scrolls only
        /// when this is above zero.
        /// </summary>
        private int m_OptimizeSpeedItemsAdded;
        private IOMonitorSettings m_settings;
        /// <summary>
        /// True while listviewMessages is inside a BeginUpdate that TimerDisplay or the
        /// OptimizeSpeed setter has yet to end.
        /// </summary>
        private bool m_Updating;
        /// <summary>
        /// Index and key of the main-list row focused at the last selection; parameter selection
        /// later reuses the key to name the call.
        /// </summary>
        private int m_currentSelectionIndex;
        private string m_currentSelectionKey;
        /// <summary>
        /// Raised by every insert, update or removal of main-list rows and cleared only through the
        /// ListViewChanged setter, so a caller can poll it.
        /// </summary>
        private bool m_listviewChanged;
        /// <summary>
        /// Owns the image lists and the timer, so disposing it also stops the timer.
        /// </summary>
        private IContainer components;
        private ListView listviewMessages;
        private ColumnHeader headerTimeStamp;
        private ColumnHeader headerProgramName;
        private ColumnHeader headerAddress;
        private ColumnHeader headerSource;
        private ColumnHeader headerFunction;
        private ColumnHeader headerBuffer;
        private ColumnHeader headerReturnValue;
        private ColumnHeader headerDuration;
        private GroupBox grpFunctionDetail;
        private Splitter splitMain;
        private ImageList imagesEventStatus;
        private Panel panelParameter;
        private Panel panelBuffers;
        private Panel panelParameterLabel;
        private Label lblParameter;
        private ListView lvParameters;
        private ColumnHeader headerParmName;
        private ColumnHeader headerParmType;
        private ColumnHeader headerParmValue;
        private Splitter splitParameterDetails;
        private Panel panelInBuffer;
        private Splitter splitBuffers;
        private Panel panelOutBuffer;
        private Panel panelInBufferLabel;
        private Panel panelOutBufferLabel;
        private ColumnHeader headerOutBufferOffset;
        private ColumnHeader headerOutBufferHex;
        private ColumnHeader headerOutBufferAscii;
        private Label lblInBuffer;
        private Label lblOutBuffer;
        private ListView lvOutBuffer;
        private ListView lvInBuffer;
        private ColumnHeader headerInBufferOffset;
        private ColumnHeader headerInBufferHex;
        private ColumnHeader headerInBufferAscii;
        private ImageList imagesParmXtraData;
        private ImageList imagesStartInfoLabel;
        private Timer timer;
        private ColumnHeader headerMoreData;
        /// <summary>
        /// Raised synchronously on a main-list selection; the handler is expected to fill
        /// apiDetailTitle and parameters on the args, which are read right after the call returns.
        /// </summary>
        public event SelectedMessageIndexChangedEventHandler SelectedMessageIndexChanged;
        /// <summary>
        /// Raised when a parameter row gets focus; the handler fills isInBuffer, isOutBuffer and
        /// the matching buffer data arrays.
        /// </summary>
        public event SelectedParameterIndexChangedEventHandler SelectedParameterIndexChanged;

        public IOMonitorControl()
        {
            this.InitializeComponent();
            // Starts with only the input buffer pane shown, under the generic buffer caption.
            this.HideOutputBufferListView(true);
        }

        private void ClearParamBufferListViews()
        {
            this.lvInBuffer.Items.Clear();
            this.lvOutBuffer.Items.Clear();
        }

        public void ClearMainListView()
        {
            this.lvParameters.Items.Clear();
            this.ClearParamBufferListViews();
            // Resets the detail group caption to its default text, since the last selection's
            // title would otherwise remain.
            this.grpFunctionDetail.Text = ResMgr.GetString("IOMon_DetailsHeader");
            this.listviewMessages.Items.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With speed optimization on, only records the position and counts it, leaving the scroll
        /// to the next timer tick; otherwise scrolls at once and drops any pending position.
        /// Negative positions are ignored.
        /// </summary>
        private void EnsureVisible(int itemPos)
        {
            if (itemPos >= 0)
            {
                if (this.m_settings.OptimizeSpeed)
                {
                    this.m_LastPos = itemPos;
                    this.m_OptimizeSpeedItemsAdded++;
                }
                else
                {
                    this.listviewMessages.EnsureVisible(itemPos);
                    this.m_OptimizeSpeedItemsAdded = 0;
                    this.m_LastPos = -1;
                }
            }
        }

        /// <summary>
        /// The main list is kept in ascending key order. The scan starts from the end because new
        /// rows usually carry the largest key; for keys 10, 20, 30 and a new key 25, it fails at
        /// 30, stops at 20 (index 1) and returns 2. A key equal to an existing one goes after it,
        /// and a key below every row returns 0. A key that is not a valid long makes long.Parse
        /// throw.
        /// </summary>
        private int FindListViewInsertLocation(ListViewItem lvItem)
        {
            if (this.listviewMessages.Items.Count == 0)
            {
                return 0;
            }
            long newKey = long.Parse(lvItem.SubItems[8].Text);
            for (int i = this.listviewMessages.Items.Count - 1; i >= 0; i--)
            {
                ListViewItem item = this.listviewMessages.Items[i];
                long rowKey = long.Parse(item.SubItems[8].Text);
                if (newKey >= rowKey)
                {
                    return (i + 1);
                }
            }
            return 0;
        }

        /// <summary>
        /// Matches rows by the exact key text rather than by number, scanning from the end, so with
        /// duplicate keys the last one wins; -1 means no row has the key.
        /// </summary>
        private int FindListViewItem(ListViewItem lvItem)
        {
            string key = lvItem.SubItems[8].Text;
            for (int i = this.listviewMessages.Items.Count - 1; i >= 0; i--)
            {
                ListViewItem item = this.listviewMessages.Items[i];
                string rowKey = item.SubItems[8].Text;
                if (key == rowKey)
                {
                    return i;
                }
            }
            return -1;
        }

        public int GetFirstIndexOfSelectedItems()
        {
            // Returns -1 when nothing is selected, so callers must check before indexing.
            ListView.SelectedIndexCollection selectedIndices = this.listviewMessages.SelectedIndices;
            if (selectedIndices.Count > 0)
            {
                return selectedIndices[0];
            }
            return -1;
        }

        /// <summary>
        /// Error outranks merged: a row that is both gets index 2. Index 1 of the status image list
        /// is never chosen here.
        /// </summary>
        private int GetImageIndex(bool isError, bool isMerged)
        {
            if (isError)
            {
                return 2;
            }
            if (isMerged)
            {
                return 3;
            }
            return 0;
        }

        private int[] GetColumnWidths(ListView.ColumnHeaderCollection columns)
        {
            // One width per column, in column order, matching what SetColumnWidths takes back.
            int[] numArray = new int[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                numArray[i] = columns[i].Width;
            }
            return numArray;
        }

        /// <summary>
        /// Trims from the front, where the lowest keys sit, until the count is at most
        /// MaxDisplayItems; with 1005 rows and a limit of 1000, five rows at index 0 are removed.
        /// </summary>
        public void DeleteMessagesOverMax(int expectedCount)
        {
            int count = this.listviewMessages.Items.Count;
            this.listviewMessages.BeginUpdate();
            while (this.listviewMessages.Items.Count > this.m_settings.MaxDisplayItems)
            {
                this.listviewMessages.Items.RemoveAt(0);
            }
            this.listviewMessages.EndUpdate();
            // The change flag is raised only when rows were actually removed.
            if (count != this.listviewMessages.Items.Count)
            {
                this.m_listviewChanged = true;
            }
        }

        /// <summary>
        /// Passing true shows only the input pane under the generic caption; false shows both panes
        /// with the input pane docked left and the output pane filling the rest.
        /// </summary>
        private void HideOutputBufferListView(bool hideit)
        {
            this.SuspendLayout();
            this.panelBuffers.Controls.Clear();
            if (hideit)
            {
                this.lblInBuffer.Text = ResMgr.GetString("IOMon_BufferContents");
                this.panelBuffers.Controls.AddRange(new Control[] { this.panelInBuffer });
                this.panelInBuffer.Dock = DockStyle.Fill;
            }
            else
            {
                this.lblInBuffer.Text = ResMgr.GetString("IOMon_InBufferContents");
                this.lblOutBuffer.Text = ResMgr.GetString("IOMon_OutBufferContents");
                // Docking is laid out from the last control in the collection backwards, so
                // panelInBuffer, added last, claims the left edge before the splitter and the fill
                // pane.
                this.panelBuffers.Controls.AddRange(new Control[] { this.panelOutBuffer, this.splitBuffers, this.panelInBuffer });
                this.panelInBuffer.Dock = DockStyle.Left;
                this.splitBuffers.Dock = DockStyle.Left;
                this.panelOutBuffer.Dock = DockStyle.Fill;
            }
            this.panelBuffers.PerformLayout();
            this.ResumeLayout(true);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IOMonitorControl));
            this.headerProgramName = new ColumnHeader();
            this.headerReturnValue = new ColumnHeader();
            this.headerSource = new ColumnHeader();
            this.headerFunction = new ColumnHeader();
            this.headerAddress = new ColumnHeader();
            this.imagesParmXtraData = new ImageList(this.components);
            this.headerTimeStamp = new ColumnHeader();
            this.splitMain = new Splitter();
            this.headerDuration = new ColumnHeader();
            this.grpFunctionDetail = new GroupBox();
            this.panelBuffers = new Panel();
            this.panelOutBuffer = new Panel();
            this.lvOutBuffer = new ListView();
            this.headerOutBufferOffset = new ColumnHeader();
            this.headerOutBufferHex = new ColumnHeader();
            this.headerOutBufferAscii = new ColumnHeader();
            this.panelOutBufferLabel = new Panel();
            this.lblOutBuffer = new Label();
            this.splitBuffers = new Splitter();
            this.panelInBuffer = new Panel();
            this.lvInBuffer = new ListView();
            this.headerInBufferOffset = new ColumnHeader();
            this.headerInBufferHex = new ColumnHeader();
            this.headerInBufferAscii = new ColumnHeader();
            this.panelInBufferLabel = new Panel();
            this.lblInBuffer = new Label();
            this.splitParameterDetails = new Splitter();
            this.panelParameter = new Panel();
            this.lvParameters = new ListView();
            this.headerMoreData = new ColumnHeader();
            this.headerParmName = new ColumnHeader();
            this.headerParmType = new ColumnHeader();
            this.headerParmValue = new ColumnHeader();
            this.panelParameterLabel = new Panel();
            this.lblParameter = new Label();
            this.headerBuffer = new ColumnHeader();
            this.listviewMessages = new ListView();
            this.imagesEventStatus = new ImageList(this.components);
            this.imagesStartInfoLabel = new ImageList(this.components);
            this.timer = new Timer(this.components);
            this.grpFunctionDetail.SuspendLayout();
            this.panelBuffers.SuspendLayout();
            this.panelOutBuffer.SuspendLayout();
            this.panelOutBufferLabel.SuspendLayout();
            this.panelInBuffer.SuspendLayout();
            this.panelInBufferLabel.SuspendLayout();
            this.panelParameter.SuspendLayout();
            this.panelParameterLabel.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.headerProgramName, "headerProgramName");
            resources.ApplyResources(this.headerReturnValue, "headerReturnValue");
            resources.ApplyResources(this.headerSource, "headerSource");
            resources.ApplyResources(this.headerFunction, "headerFunction");
            resources.ApplyResources(this.headerAddress, "headerAddress");
            AddImages(this.imagesParmXtraData, resources, "imagesParmXtraData");
            this.imagesParmXtraData.TransparentColor = Color.Transparent;
            this.imagesParmXtraData.Images.SetKeyName(0, "");
            this.imagesParmXtraData.Images.SetKeyName(1, "");
            resources.ApplyResources(this.headerTimeStamp, "headerTimeStamp");
            resources.ApplyResources(this.splitMain, "splitMain");
            this.splitMain.Name = "splitMain";
            this.splitMain.TabStop = false;
            resources.ApplyResources(this.headerDuration, "headerDuration");
            this.grpFunctionDetail.Controls.Add(this.panelBuffers);
            this.grpFunctionDetail.Controls.Add(this.splitParameterDetails);
            this.grpFunctionDetail.Controls.Add(this.panelParameter);
            resources.ApplyResources(this.grpFunctionDetail, "grpFunctionDetail");
            this.grpFunctionDetail.Name = "grpFunctionDetail";
            this.grpFunctionDetail.TabStop = false;
            this.panelBuffers.Controls.Add(this.panelOutBuffer);
            this.panelBuffers.Controls.Add(this.splitBuffers);
            this.panelBuffers.Controls.Add(this.panelInBuffer);
            resources.ApplyResources(this.panelBuffers, "panelBuffers");
            this.panelBuffers.Name = "panelBuffers";
            this.panelOutBuffer.Controls.Add(this.lvOutBuffer);
            this.panelOutBuffer.Controls.Add(this.panelOutBufferLabel);
            resources.ApplyResources(this.panelOutBuffer, "panelOutBuffer");
            this.panelOutBuffer.Name = "panelOutBuffer";
            this.lvOutBuffer.Columns.AddRange(new ColumnHeader[] { this.headerOutBufferOffset, this.headerOutBufferHex, this.headerOutBufferAscii });
            resources.ApplyResources(this.lvOutBuffer, "lvOutBuffer");
            this.lvOutBuffer.FullRowSelect = true;
            this.lvOutBuffer.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvOutBuffer.HideSelection = false;
            this.lvOutBuffer.Name = "lvOutBuffer";
            this.lvOutBuffer.UseCompatibleStateImageBehavior = false;
            this.lvOutBuffer.View = View.Details;
            resources.ApplyResources(this.headerOutBufferOffset, "headerOutBufferOffset");
            resources.ApplyResources(this.headerOutBufferHex, "headerOutBufferHex");
            resources.ApplyResources(this.headerOutBufferAscii, "headerOutBufferAscii");
            this.panelOutBufferLabel.Controls.Add(this.lblOutBuffer);
            resources.ApplyResources(this.panelOutBufferLabel, "panelOutBufferLabel");
            this.panelOutBufferLabel.Name = "panelOutBufferLabel";
            resources.ApplyResources(this.lblOutBuffer, "lblOutBuffer");
            this.lblOutBuffer.Name = "lblOutBuffer";
            resources.ApplyResources(this.splitBuffers, "splitBuffers");
            this.splitBuffers.Name = "splitBuffers";
            this.splitBuffers.TabStop = false;
            this.panelInBuffer.Controls.Add(this.lvInBuffer);
            this.panelInBuffer.Controls.Add(this.panelInBufferLabel);
            resources.ApplyResources(this.panelInBuffer, "panelInBuffer");
            this.panelInBuffer.Name = "panelInBuffer";
            this.lvInBuffer.CausesValidation = false;
            this.lvInBuffer.Columns.AddRange(new ColumnHeader[] { this.headerInBufferOffset, this.headerInBufferHex, this.headerInBufferAscii });
            resources.ApplyResources(this.lvInBuffer, "lvInBuffer");
            this.lvInBuffer.FullRowSelect = true;
            this.lvInBuffer.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvInBuffer.HideSelection = false;
            this.lvInBuffer.Name = "lvInBuffer";
            this.lvInBuffer.UseCompatibleStateImageBehavior = false;
            this.lvInBuffer.View = View.Details;
            resources.ApplyResources(this.headerInBufferOffset, "headerInBufferOffset");
            resources.ApplyResources(this.headerInBufferHex, "headerInBufferHex");
            resources.ApplyResources(this.headerInBufferAscii, "headerInBufferAscii");
            this.panelInBufferLabel.Controls.Add(this.lblInBuffer);
            resources.ApplyResources(this.panelInBufferLabel, "panelInBufferLabel");
            this.panelInBufferLabel.Name = "panelInBufferLabel";
            resources.ApplyResources(this.lblInBuffer, "lblInBuffer");
            this.lblInBuffer.Name = "lblInBuffer";
            this.splitParameterDetails.BackColor = SystemColors.InactiveBorder;
            this.splitParameterDetails.Cursor = Cursors.VSplit;
            resources.ApplyResources(this.splitParameterDetails, "splitParameterDetails");
            this.splitParameterDetails.Name = "splitParameterDetails";
            this.splitParameterDetails.TabStop = false;
            this.panelParameter.Controls.Add(this.lvParameters);
            this.panelParameter.Controls.Add(this.panelParameterLabel);
            resources.ApplyResources(this.panelParameter, "panelParameter");
            this.panelParameter.Name = "panelParameter";
            this.lvParameters.AccessibleRole = AccessibleRole.None;
            this.lvParameters.Columns.AddRange(new ColumnHeader[] { this.headerMoreData, this.headerParmName, this.headerParmType, this.headerParmValue });
            resources.ApplyResources(this.lvParameters, "lvParameters");
            this.lvParameters.FullRowSelect = true;
            this.lvParameters.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvParameters.HideSelection = false;
            this.lvParameters.Name = "lvParameters";
            this.lvParameters.UseCompatibleStateImageBehavior = false;
            this.lvParameters.View = View.Details;
            this.lvParameters.SelectedIndexChanged += new EventHandler(this.lvParameters_SelectedIndexChanged);
            resources.ApplyResources(this.headerMoreData, "headerMoreData");
            resources.ApplyResources(this.headerParmName, "headerParmName");
            resources.ApplyResources(this.headerParmType, "headerParmType");
            resources.ApplyResources(this.headerParmValue, "headerParmValue");
            this.panelParameterLabel.AllowDrop = true;
            this.panelParameterLabel.Controls.Add(this.lblParameter);
            resources.ApplyResources(this.panelParameterLabel, "panelParameterLabel");
            this.panelParameterLabel.Name = "panelParameterLabel";
            resources.ApplyResources(this.lblParameter, "lblParameter");
            this.lblParameter.Name = "lblParameter";
            resources.ApplyResources(this.headerBuffer, "headerBuffer");
            this.listviewMessages.Columns.AddRange(new ColumnHeader[] { this.headerTimeStamp, this.headerProgramName, this.headerAddress, this.headerSource, this.headerFunction, this.headerBuffer, this.headerReturnValue, this.headerDuration });
            resources.ApplyResources(this.listviewMessages, "listviewMessages");
            this.listviewMessages.FullRowSelect = true;
            this.listviewMessages.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listviewMessages.HideSelection = false;
            this.listviewMessages.Name = "listviewMessages";
            this.listviewMessages.SmallImageList = this.imagesEventStatus;
            this.listviewMessages.UseCompatibleStateImageBehavior = false;
            this.listviewMessages.View = View.Details;
            this.listviewMessages.SelectedIndexChanged += new EventHandler(this.lvMain_SelectedIndexChanged);
            AddImages(this.imagesEventStatus, resources, "imagesEventStatus");
            this.imagesEventStatus.TransparentColor = Color.Transparent;
            this.imagesEventStatus.Images.SetKeyName(0, "");
            this.imagesEventStatus.Images.SetKeyName(1, "");
            this.imagesEventStatus.Images.SetKeyName(2, "");
            this.imagesEventStatus.Images.SetKeyName(3, "");
            AddImages(this.imagesStartInfoLabel, resources, "imagesStartInfoLabel");
            this.imagesStartInfoLabel.TransparentColor = Color.Transparent;
            this.imagesStartInfoLabel.Images.SetKeyName(0, "Run.ico");
            this.timer.Interval = 500;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            this.Controls.Add(this.listviewMessages);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.grpFunctionDetail);
            this.Name = "IOMonitorControl";
            resources.ApplyResources(this, "$this");
            this.grpFunctionDetail.ResumeLayout(false);
            this.grpFunctionDetail.PerformLayout();
            this.panelBuffers.ResumeLayout(false);
            this.panelOutBuffer.ResumeLayout(false);
            this.panelOutBufferLabel.ResumeLayout(false);
            this.panelInBuffer.ResumeLayout(false);
            this.panelInBufferLabel.ResumeLayout(false);
            this.panelParameter.ResumeLayout(false);
            this.panelParameterLabel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The ImageLists' pictures are kept in the .resx one entry a picture ("&lt;list&gt;.Image0",
        /// "&lt;list&gt;.Image1", ...), since an ImageListStreamer can't be written to a .resx here.
        /// </summary>
        private static void AddImages(ImageList list, ComponentResourceManager resources, string name)
        {
            // Loading stops at the first missing or non-image entry, so pictures must be numbered
            // without gaps from zero.
            for (int i = 0; resources.GetObject(name + ".Image" + i) is Image image; i++)
            {
                list.Images.Add(image);
            }
        }

        /// <summary>
        /// The row is placed by key, not appended, so out-of-order arrivals still land sorted. Any
        /// exception, including a non-numeric key, is caught and ignored; if it comes before the
        /// insert, the row is simply not added.
        /// </summary>
        public void InsertIntoListView(ListViewItem lvItem, bool isError, bool isMerged)
        {
            try
            {
                int index = this.FindListViewInsertLocation(lvItem);
                // The image index is set before insertion, so the row is drawn with its status
                // icon from the first paint.
                lvItem.ImageIndex = this.GetImageIndex(isError, isMerged);
                this.listviewMessages.Items.Insert(index, lvItem);
                if (isError)
                {
                    lvItem.ForeColor = Color.Red;
                }
                this.EnsureVisible(index);
                this.m_listviewChanged = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Works from the focused item, so the focused row drives the detail pane even when several
        /// rows are selected.
        /// </summary>
        private void lvMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listviewMessages.FocusedItem != null)
            {
                if (this.listviewMessages.FocusedItem.Index >= 0)
                {
                    this.m_currentSelectionIndex = this.listviewMessages.FocusedItem.Index;
                    string parmsListKey = this.listviewMessages.Items[this.m_currentSelectionIndex].SubItems[8].Text;
                    this.m_currentSelectionKey = parmsListKey;
                    SelectedMessageIndexChangedEventArgs args = new SelectedMessageIndexChangedEventArgs(parmsListKey);
                    // The handler must be subscribed, because the event is invoked without a null
                    // check; the args come back filled with the title and parameter rows used
                    // below.
                    this.SelectedMessageIndexChanged(this, args);
                    this.grpFunctionDetail.Text = args.apiDetailTitle;
                    this.lvParameters.Items.Clear();
                    this.ClearParamBufferListViews();
                    this.lblInBuffer.Text = ResMgr.GetString("IOMon_BufferContents");
                    // Same reset as HideOutputBufferListView(true): the buffer area falls back to
                    // a single input pane until a parameter's buffers are known.
                    this.SuspendLayout();
                    this.panelBuffers.Controls.Clear();
                    this.panelBuffers.Controls.AddRange(new Control[] { this.panelInBuffer });
                    this.panelInBuffer.Dock = DockStyle.Fill;
                    this.panelBuffers.PerformLayout();
                    this.ResumeLayout(true);
                    // Shows the handler's parameter rows and auto-selects the buffer parameter, if
                    // there is one.
                    this.ShowParameterDetails(args.parameters);
                }
                else
                {
                    this.ClearParamBufferListViews();
                    this.lvParameters.Items.Clear();
                }
            }
        }

        /// <summary>
        /// Column 0 of a parameter row is the extra-data column, so the name is read from
        /// SubItems[1]. The call key is the one stored at the last main-list selection.
        /// SelectedParameterIndexChanged must have a handler.
        /// </summary>
        private void lvParameters_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvParameters.FocusedItem != null)
            {
                this.ClearParamBufferListViews();
                string parmName = this.lvParameters.FocusedItem.SubItems[1].Text;
                string fullApiCallKey = this.m_currentSelectionKey;
                SelectedParameterIndexChangedEventArgs args = new SelectedParameterIndexChangedEventArgs(fullApiCallKey, parmName);
                this.SelectedParameterIndexChanged(this, args);
                // Input is filled before output, and SelectBufferListView then sets the final pane
                // layout, overriding the layout UpdateBufferDetailListView left behind.
                if (args.isInBuffer)
                {
                    this.UpdateBufferDetailListView(args.inBufferData, true);
                }
                if (args.isOutBuffer)
                {
                    this.UpdateBufferDetailListView(args.outBufferData, false);
                }
                this.SelectBufferListView(args.isInBuffer, args.isOutBuffer);
            }
        }

        /// <summary>
        /// Does nothing on an empty list; BeginUpdate and EndUpdate wrap the removal to avoid an
        /// extra repaint.
        /// </summary>
        public void RemoveFirstMessage()
        {
            this.listviewMessages.BeginUpdate();
            if (this.listviewMessages.Items.Count > 0)
            {
                this.listviewMessages.Items.RemoveAt(0);
                this.m_listviewChanged = true;
            }
            this.listviewMessages.EndUpdate();
        }

        /// <summary>
        /// Applies the saved layout from m_settings to the four layout properties, so IOSettings
        /// must already be set.
        /// </summary>
        public void RestoreSettings()
        {
            this.MainListViewHeight = this.m_settings.MainListHeight;
            this.MainListViewColumnWidths = this.m_settings.MainListColumnWidths;
            this.ParamDetailListViewWidth = this.m_settings.ParameterListWidth;
            this.ParamDetailListViewColumnWidths = this.m_settings.ParameterListColumnWidths;
        }

        /// <summary>
        /// Both buffers put input on the fill side with output and the splitter docked right; a
        /// single buffer fills the area alone; neither falls back to the input pane with the
        /// generic caption, replacing the label set above.
        /// </summary>
        private void SelectBufferListView(bool isInBuffer, bool isOutBuffer)
        {
            this.lblInBuffer.Text = ResMgr.GetString("IOMon_InBufferContents");
            this.lblOutBuffer.Text = ResMgr.GetString("IOMon_OutBufferContents");
            this.SuspendLayout();
            this.panelBuffers.Controls.Clear();
            if (isInBuffer && (isOutBuffer != false))
            {
                this.panelBuffers.Controls.AddRange(new Control[] { this.panelInBuffer, this.splitBuffers, this.panelOutBuffer });
                this.splitBuffers.Dock = DockStyle.Right;
                this.panelOutBuffer.Dock = DockStyle.Right;
                this.panelInBuffer.Dock = DockStyle.Fill;
            }
            else if (isOutBuffer)
            {
                this.panelBuffers.Controls.AddRange(new Control[] { this.panelOutBuffer });
                this.panelOutBuffer.Dock = DockStyle.Fill;
            }
            else if (isInBuffer)
            {
                this.panelBuffers.Controls.AddRange(new Control[] { this.panelInBuffer });
                this.panelInBuffer.Dock = DockStyle.Fill;
            }
            else
            {
                this.lblInBuffer.Text = ResMgr.GetString("IOMon_BufferContents");
                this.panelBuffers.Controls.AddRange(new Control[] { this.panelInBuffer });
                this.panelInBuffer.Dock = DockStyle.Fill;
            }
            this.panelBuffers.PerformLayout();
            this.ResumeLayout(true);
        }

        /// <summary>
        /// The handler's rows are added as they are; a ListViewItem already owned by another
        /// ListView cannot be added, so the handler must supply new items.
        /// </summary>
        private void ShowParameterDetails(ListViewItem[] parameters)
        {
            int index = 0;
            this.lvParameters.Items.Clear();
            this.lvParameters.Items.AddRange(parameters);
            for (index = 0; index < this.lvParameters.Items.Count; index++)
            {
                this.lvParameters.Items[index].Selected = false;
            }
            // Selects only the first row whose column 0 text is "Buffer", so that parameter's
            // buffers show without a click.
            for (index = 0; index < this.lvParameters.Items.Count; index++)
            {
                if (this.lvParameters.Items[index].Text == "Buffer")
                {
                    this.lvParameters.Items[index].Selected = true;
                    this.lvParameters.Items[index].Focused = true;
                    break;
                }
            }
            if (this.lvParameters.FocusedItem != null)
            {
                this.ClearParamBufferListViews();
                string parmName = this.lvParameters.FocusedItem.SubItems[1].Text;
                // Unlike the parameter handler, reads the key straight from the main list at the
                // stored index, which m_currentSelectionIndex was just set to.
                string fullApiCallKey = this.listviewMessages.Items[this.m_currentSelectionIndex].SubItems[8].Text;
                SelectedParameterIndexChangedEventArgs args = new SelectedParameterIndexChangedEventArgs(fullApiCallKey, parmName);
                this.SelectedParameterIndexChanged(this, args);
                if (args.isInBuffer)
                {
                    this.UpdateBufferDetailListView(args.inBufferData, true);
                }
                if (args.isOutBuffer)
                {
                    this.UpdateBufferDetailListView(args.outBufferData, false);
                }
                this.SelectBufferListView(args.isInBuffer, args.isOutBuffer);
            }
        }

        /// <summary>
        /// Applies widths in order up to the array's length; columns past the array keep their
        /// widths. An array longer than the column list, or null, throws, and the exception is
        /// swallowed, so widths set before it remain.
        /// </summary>
        private void SetColumnWidths(ListView.ColumnHeaderCollection columns, int[] colWidth)
        {
            try
            {
                for (int i = 0; i < colWidth.Length; i++)
                {
                    columns[i].Width = colWidth[i];
                }
            }
            catch
            {
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            this.TimerDisplay();
        }

        /// <summary>
        /// Ends any pending batch so queued changes paint, then scrolls only if rows were added
        /// since the last tick. The position is clamped because rows may have been trimmed
        /// meanwhile: a pending 120 with 100 rows becomes 99. A new batch is opened only after such
        /// a scroll, so the list stays live between ticks with no new rows.
        /// </summary>
        private void TimerDisplay()
        {
            if (this.m_Updating)
            {
                this.listviewMessages.EndUpdate();
                this.m_Updating = false;
            }
            if ((this.m_OptimizeSpeedItemsAdded > 0) && (this.m_LastPos != -1))
            {
                this.m_LastPos = (this.m_LastPos > (this.listviewMessages.Items.Count - 1)) ? (this.listviewMessages.Items.Count - 1) : this.m_LastPos;
                if (this.m_LastPos >= 0)
                {
                    this.listviewMessages.EnsureVisible(this.m_LastPos);
                }
                this.m_OptimizeSpeedItemsAdded = 0;
                this.m_LastPos = -1;
                this.listviewMessages.BeginUpdate();
                this.m_Updating = true;
            }
        }

        /// <summary>
        /// Finds the row by key and copies the new cells over it by index; lvItem needs at least as
        /// many subitems as the existing row, or the copy throws and the exception is swallowed. A
        /// missing key or empty list leaves the view untouched.
        /// </summary>
        public void UpdateListViewAt(ListViewItem lvItem, bool isError, bool isMerged)
        {
            try
            {
                if (this.listviewMessages.Items.Count != 0)
                {
                    int index = this.FindListViewItem(lvItem);
                    if (index >= 0)
                    {
                        ListViewItem item = this.listviewMessages.Items[index];
                        item.ImageIndex = this.GetImageIndex(isError, isMerged);
                        for (int i = 0; i < item.SubItems.Count; i++)
                        {
                            item.SubItems[i] = lvItem.SubItems[i];
                        }
                        // Invalidating just this row's rectangle and calling Update repaints the
                        // changed cells at once.
                        Rectangle rect = this.listviewMessages.GetItemRect(index);
                        this.listviewMessages.Invalidate(rect);
                        if (isError)
                        {
                            // Red is only ever set here, never cleared, so an updated non-error
                            // row keeps any earlier red.
                            item.ForeColor = Color.Red;
                        }
                        // Scrolls to the last row, not the updated one, keeping the newest
                        // activity in view.
                        this.EnsureVisible(this.listviewMessages.Items.Count - 1);
                        this.listviewMessages.Update();
                        this.m_listviewChanged = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each inner array becomes one row, its strings filling the cells left to right. An empty
        /// array just clears the target list and leaves the pane layout as it was.
        /// </summary>
        private void UpdateBufferDetailListView(string[][] bufferData, bool isInBuffer)
        {
            ListView view = this.lvInBuffer;
            if (!isInBuffer)
            {
                view = this.lvOutBuffer;
            }
            view.Items.Clear();
            int length = bufferData.Length;
            if (length >= 1)
            {
                for (int i = 0; i <= bufferData.GetUpperBound(0); i++)
                {
                    ListViewItem item = new ListViewItem(bufferData[i], -1);
                    view.Items.AddRange(new ListViewItem[] { item });
                }
                // Passing isInBuffer means an input dump shows the single-pane layout, while an
                // output dump switches to both panes.
                this.HideOutputBufferListView(isInBuffer);
            }
        }

        /// <summary>
        /// The getter reads only the input list's widths; the setter applies the same array to both
        /// buffer lists, so they stay matched.
        /// </summary>
        public int[] BufferDetailListViewColumnWidths
        {
            get
            {
                return this.GetColumnWidths(this.lvInBuffer.Columns);
            }
            set
            {
                int[] colWidth = value;
                this.SetColumnWidths(this.lvInBuffer.Columns, colWidth);
                this.SetColumnWidths(this.lvOutBuffer.Columns, colWidth);
            }
        }

        public bool IsMainListViewBlank
        {
            get
            {
                return (this.listviewMessages.Items.Count == 0);
            }
        }

        public bool ListViewChanged
        {
            set
            {
                this.m_listviewChanged = value;
            }
            get
            {
                return this.m_listviewChanged;
            }
        }

        public int MainListViewHeight
        {
            set
            {
                // The splitter is moved to the new height along with the list, keeping the two
                // aligned.
                this.splitMain.Location = new Point(0, value);
                this.listviewMessages.Height = value;
            }
            get
            {
                return this.listviewMessages.Height;
            }
        }

        public int[] MainListViewColumnWidths
        {
            set
            {
                int[] colWidth = value;
                this.SetColumnWidths(this.listviewMessages.Columns, colWidth);
            }
            get
            {
                return this.GetColumnWidths(this.listviewMessages.Columns);
            }
        }

        /// <summary>
        /// Turning on opens a BeginUpdate and starts the timer; turning off flushes pending
        /// scrolling first, then ends the update. EnsureVisible reads m_settings.OptimizeSpeed
        /// rather than this setter, and deferred scrolling only happens while the timer runs.
        /// </summary>
        public bool OptimizeSpeed
        {
            set
            {
                if (value)
                {
                    this.listviewMessages.BeginUpdate();
                    this.m_Updating = true;
                }
                else
                {
                    this.TimerDisplay();
                    this.listviewMessages.EndUpdate();
                    this.m_Updating = false;
                }
                this.m_OptimizeSpeedItemsAdded = 0;
                this.timer.Enabled = value;
            }
        }

        public int ParamDetailListViewWidth
        {
            set
            {
                this.panelParameter.Width = value;
            }
            get
            {
                return this.panelParameter.Width;
            }
        }

        public int[] ParamDetailListViewColumnWidths
        {
            set
            {
                int[] colWidth = value;
                this.SetColumnWidths(this.lvParameters.Columns, colWidth);
            }
            get
            {
                return this.GetColumnWidths(this.lvParameters.Columns);
            }
        }

        public int[] SelectedMessageIndices
        {
            get
            {
                // Copies the selection into a new array, so later selection changes don't alter
                // what the caller holds.
                int[] numArray = new int[this.listviewMessages.SelectedIndices.Count];
                for (int i = 0; i < this.listviewMessages.SelectedIndices.Count; i++)
                {
                    numArray[i] = this.listviewMessages.SelectedIndices[i];
                }
                return numArray;
            }
        }

        public IOMonitorSettings IOSettings
        {
            set
            {
                // Must be set before any row is added, trimmed or settings restored, since those
                // paths read it.
                this.m_settings = value;
            }
        }
    }
}
