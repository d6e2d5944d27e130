/*
 * Builds and shows a report from a VISA summary and its analysis, using a form of which only one
 * instance is kept at a time. When the form is shown, or Refresh is clicked, the summary and
 * analysis run on a thread-pool thread, which finally stores a rollup in _content. A 100 ms timer
 * polls _content from another pool thread. Once _content is set, the timer stops and posts
 * CompleteAndShowReport to the UI thread, which fills the header and then shows either the grid or
 * the error panel. Selecting a grid row fills the detail control, and the detail buttons and help
 * buttons open help by keyword. Closing sets _formClosing, so background work that has not
 * finished stops at its next check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	public class VisaOpenReportDialog : System.Windows.Forms.Form
	{
		#region Constructor 
		/// <summary>
		/// Matches CompleteAndShowReport so the timer thread can hand it to BeginInvoke.
		/// </summary>
		private delegate void CompleteAndShowReportDelegate();
		/// <summary>
		/// These indexes follow the key order set on m_imageListStatus in InitializeComponent,
		/// where 0 is check2.png and 4 is about.png; index 5 has no constant.
		/// </summary>
		const int CheckIcon = 0;
		const int ErrorIcon = 1;
		const int WarningIcon = 2;
		const int InformationIcon = 3;
		const int AboutIcon = 4;
		/// <summary>
		/// Compared with PublicVisaManufacturerId in CreateHeader; the passport label is shown only
		/// when the two are equal.
		/// </summary>
		const int NIMfgId = 4086;

		private ApplicationServices _services;
		private HelpWrapper _help;
		private VisaOpenRollup _content;
		private VisaSummary _visaInfo;
		/// <summary>
		/// Cleared when a run starts and set only after CompleteAndShowReport has filled the
		/// display.
		/// </summary>
		private bool _reportGenerated;
		/// <summary>
		/// A new timer is created on each run; it is stopped with Change(Infinite, Infinite) once
		/// content appears or the form is closing.
		/// </summary>
		private System.Threading.Timer _reportCompletionPoll;
		/// <summary>
		/// Written on the UI thread by FormClosing and read by CreateReport and the timer callback,
		/// each of which abandons its work once the flag is set.
		/// </summary>
		private bool _formClosing;
		/// <summary>
		/// Holds the single live dialog until ReleaseInstance clears it during FormClosing.
		/// </summary>
		private static VisaOpenReportDialog s_VisaOpenDialogInstance;

		/// <summary>
		/// When an instance already exists, it is returned and the services argument is ignored;
		/// after the form closes, the next call builds a new form.
		/// </summary>
		public static VisaOpenReportDialog CreateInstance(ApplicationServices services)
		{
			if (s_VisaOpenDialogInstance == null)
			{
				s_VisaOpenDialogInstance = new VisaOpenReportDialog(services);
			}
			return s_VisaOpenDialogInstance;
		}

		static VisaOpenReportDialog()
		{
		}

		/// <summary>
		/// This constructor leaves _services and _help unset; CreateInstance uses the other
		/// constructor.
		/// </summary>
		[Obsolete("For Visual Studio only. Use CreateInstance to manage the VO report dialog as a singleton")]
		VisaOpenReportDialog()
		{
			InitializeComponent();
		}

		private static void ReleaseInstance()
		{
			s_VisaOpenDialogInstance = null;
		}

		/// <summary>
		/// Reads HelpWrapper straight away, so services must not be null.
		/// </summary>
		VisaOpenReportDialog(ApplicationServices services)
		{
			InitializeComponent();
			_services = services;
			_help = services.HelpWrapper;		
		}

		#endregion

		#region Runtime Management


		/// <summary>
		/// True from the end of CompleteAndShowReport until the next InitiateReport.
		/// </summary>
		public bool ReportComplete
		{
			get { return _reportGenerated; }
		}

		/// <summary>
		/// Called from Shown and from Refresh. _content must be null before the timer starts;
		/// otherwise the first tick would find the previous rollup and finish at once.
		/// </summary>
		private void InitiateReport()
		{
			_reportGenerated = false;

			DisplayCreatingMessage(); 
			UiInBusyState();
			// Initiate the background report thread
			if (_content != null)
			{
				// The grid is unbound only when an earlier run produced a rollup, so it stops
				// showing the old DataSet before that rollup is dropped.
				dataGridView1.DataMember = null;
				dataGridView1.DataSource = null;
				_visaOpenDetailControl.Clear();
			}
			_content = null;

			this.BringToFront();

			System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(CreateReport));

			// The first tick comes 100 ms after the work is queued, and ticks repeat every 100 ms
			// until one stops the timer.
			_reportCompletionPoll = new System.Threading.Timer(new System.Threading.TimerCallback(MonitorReportCompletionAndFinish), null, 100, 100);
		}

		/// <summary>
		/// Builds the header first and switches to the normal layout. If the summary reports a vi
		/// find error, it then replaces the grid and detail control with the error panel, so the
		/// rollup is never bound to the grid.
		/// </summary>
		private void CompleteAndShowReport()
		{
			// Remember that this is running in the Main UI thread, not the report thread
			// Complete the report completion protocol by digesting the result
			CreateHeader();
			// Switch screens
			ShowNormalDataDisplay();
			if (_visaInfo.PublicVisaViFindError) 
			{
				GenerateNIInterfaceErrorDescription();
				ShowAlternateErrorDisplay();
			}
			else
			{
				ShowContent();
			}
			_reportGenerated = true;
			UiInReadyState();

			this.BringToFront();
			this.Focus();

		}

		/// <summary>
		/// Context is Non-UI!!!
		/// </summary>
		/// <param name="state"></param>
		private void MonitorReportCompletionAndFinish(object state)
		{
			// Runs on a timer thread. Once the form is closing, it only stops the timer.
			if (_formClosing)
			{
				this._reportCompletionPoll.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
				return;
			}
			// _content is the last field CreateReport writes, so a non-null value means _visaInfo
			// is ready as well. The timer is stopped before posting, so later ticks post nothing
			// more.
			if (_content != null)
			{
				this._reportCompletionPoll.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
				CompleteAndShowReportDelegate method = new CompleteAndShowReportDelegate(CompleteAndShowReport);
				try
				{
					// BeginInvoke queues the call to the UI thread that owns the grid's handle,
					// and this thread does not wait for it.
					this.dataGridView1.BeginInvoke(method);  
				}
				catch (ObjectDisposedException)
				{
					// The form closed after the check above; there is nothing left to update.
				}
				catch (InvalidOperationException)
				{
					// The grid's handle is already gone because the form closed.
				}
			}
		}

		/// <summary>
		/// With OK and Refresh disabled, a second run cannot start while one is in progress.
		/// </summary>
		private void UiInBusyState()
		{
			// Prevent the user from causing mischief
			m_btnOk.Enabled = false;
			m_btnRefresh.Enabled = false;
			// Show waiting display
			activityIndicator1.Width = 49;
			activityIndicator1.Height = 49;
			// The parent is the header flow panel, so the spinner takes that panel's colour.
			activityIndicator1.BackColor = activityIndicator1.Parent.BackColor;
			activityIndicator1.Visible = true;
			activityIndicator1.BringToFront();
			activityIndicator1.Start();
			
		}

		/// <summary>
		/// Reverses UiInBusyState once the display has been filled.
		/// </summary>
		private void UiInReadyState()
		{
			// Allow the user to close the report or run another
			m_btnOk.Enabled = true;
			m_btnRefresh.Enabled = true;
			// Hide busy indicator.
			activityIndicator1.Stop();
			activityIndicator1.Visible = false;
		}
		#endregion

		#region Screen Initialization

		/// <summary>
		/// Hides the labels left over from an earlier run; CreateHeader shows again the ones that
		/// apply.
		/// </summary>
		private void DisplayCreatingMessage()
		{
			// Set the Ui State to busy
			lblReportHeader.Text = "Creating Report";
			lblDate.Visible = false;
			lblVendors.Visible = false; 
			lblVendors2.Visible = false; 
			lblVendors3.Visible = false;
			lblPassport.Visible = false;
 		}

		/// <summary>
		/// Sets the vendor, time and passport labels on the dialog
		/// </summary>
		private void CreateHeader()
		{
			// Most of the elements used for header creation
			// are correct inside of the VisaOpenAnalysis code.
			if (_visaInfo == null)
			{
				return;
			}
			lblReportHeader.Text = ResMgr.GetString("VisaOpenDialog_Creating");
			// DateTime.Now is argument 0 of the resource format, so the time shown is when the UI
			// finished, not when the analysis ran.
			string timestamp = System.String.Format(ResMgr.GetString("VisaOpenDialog_DateTime"), DateTime.Now);
			lblDate.Text = timestamp;
			lblDate.Visible = true;
			// There are three vendor layouts. If only Agilent is present, a single line is shown.
			// If no primary vendor is found, the missing text goes into the first line. Otherwise
			// the manufacturer name and version go into the second line.
			if (_visaInfo.PublicVisaIsAgilent)
			{
				lblVendors.Text = ResMgr.GetString("VisaOpenDialog_AgilentOnly");
				lblVendors.Visible = true;
				lblVendors2.Visible = false;
				lblVendors3.Visible = false;
			}
			else if (_visaInfo.PublicVendorIsMissing)
			{
				// No primary is present
				string missing = ResMgr.GetString("VisaOpenDialog_NoPrimaryVendor");
				string discussion = ResMgr.GetString("VisaOpenDialog_NoPrimaryVendorDiscussion");
				string vendor1 = string.Format(ResMgr.GetString("VisaOpenDialog_MultiVendor_Vendor1_1"), missing);
				lblVendors.Text = vendor1;
				lblVendors.Visible = true;
				lblVendors2.Text = discussion;
				lblVendors2.Visible = true;
				lblVendors3.Text = ResMgr.GetString("VisaOpenDialog_MultiVendor_Vendor2");
				lblVendors3.Visible = true;
			}
			else
			{
				// Multi Primary
				lblVendors.Text = ResMgr.GetString("VisaOpenDialog_MultiVendor_Header");
				lblVendors2.Text = string.Format(ResMgr.GetString("VisaOpenDialog_MultiVendor_Vendor1"), 
					_visaInfo.PublicVisaManufacturerName, _visaInfo.PublicVisaImplVersion.ToString());
				lblVendors3.Text = ResMgr.GetString("VisaOpenDialog_MultiVendor_Vendor2");
				lblVendors.Visible = true;
				lblVendors2.Visible = true;
				lblVendors3.Visible = true;
			}
			// The passport line appears only for the manufacturer id in NIMfgId, with a different
			// string for each of the three states; any other state or manufacturer hides the line.
			if ((_visaInfo.PublicVisaManufacturerId == NIMfgId) && (_visaInfo.PassportState == VisaSummary.PassportStateEnum.Enabled))
			{
				// Tell the story about passport being enabled 
				lblPassport.Text = ResMgr.GetString("VisaOpenDialog_PassportEnabled");
				lblPassport.Visible = true;
			}
			else if ((_visaInfo.PublicVisaManufacturerId == NIMfgId) && (_visaInfo.PassportState == VisaSummary.PassportStateEnum.Disabled))
			{
				// Tell the story about passport being disabled
				lblPassport.Text = ResMgr.GetString("VisaOpenDialog_PassportDisabled");
				lblPassport.Visible = true;
			}
			else if ((_visaInfo.PublicVisaManufacturerId == NIMfgId) && (_visaInfo.PassportState == VisaSummary.PassportStateEnum.Unknown))
			{
				// Tell the story about passport
				lblPassport.Text = ResMgr.GetString("VisaOpenDialog_PassportUnknown");
				lblPassport.Visible = true;
			}
			else
			{
				lblPassport.Visible = false;
			}
		}
		
		/// <summary>
		/// Context is Non-Ui!!!
		/// </summary>
		/// <param name="dummy"></param>
		private void CreateReport(object dummy)
		{
			// Runs on a pool thread. _formClosing is checked between the long steps. _visaInfo is
			// written before _content, and _content must come last because the timer waits on it.
			if (_formClosing)
			{
				return;
			}
			_visaInfo = VisaSummary.CreateInstance(null, _services);
			if (_formClosing)
			{
				// Clears the summary when the form began closing during its creation.
				_visaInfo = null;
				return;
			}
			VisaOpenAnalysis visaOpenAnalysis = new VisaOpenAnalysis(_visaInfo);
			if (_formClosing)
			{
				return;
			}
			visaOpenAnalysis.AnalyzeVisaData();
			if (_formClosing)
			{
				return;
			}
			// The rollup gets the analysis results, the status image list and the manufacturer
			// name.
			_content = new VisaOpenRollup(visaOpenAnalysis.ResultList, m_imageListStatus, _visaInfo.PublicVisaManufacturerName);
		}

		/// <summary>
		/// Fills the error panel. Each key in HiddenInterfaceDictionary is formatted into the
		/// template, with the key as both {0} and {1}, and the lines are joined with "\n" and no
		/// trailing newline. For example, keys A and B give template(A,A), a newline, then
		/// template(B,B). If the dictionary is empty, the list is hidden and _lblError3 shows the
		/// undetermined-conflict text instead.
		/// </summary>
		private void GenerateNIInterfaceErrorDescription()
		{
			bool first = true;
			if (_visaInfo.HiddenInterfaceDictionary.Count > 0)
			{
				string conflictTemplate = ResMgr.GetString("VisaOpenDialog_ConflictListTemplate");
				System.Text.StringBuilder conflictsList = new System.Text.StringBuilder();
				foreach (string key in _visaInfo.HiddenInterfaceDictionary.Keys)
				{
					if (first) 
					{
						first = false;
					}
					else
					{
						conflictsList.Append("\n");
					}
					conflictsList.Append(System.String.Format(conflictTemplate, key, key));
				}
				_lblConflictList.Text = conflictsList.ToString();
				_lblConflictList.Visible = true;
			}
			else
			{
				_lblConflictList.Visible = false;
				_lblError3.Text = ResMgr.GetString("VisaOpenDialog_UndeterminedConflict");
				_lblError3.Visible = true;
			}
		}
		
		private void ShowContent()
		{
			// _content is null when no rollup exists yet, and the grid then stays unbound.
			if (_content == null)
			{
				return;
			}
			// DataMember names the table inside the DataSet that the grid displays. It is set after
			// DataSource: Mono's grid clears DataMember when DataSource is set.
			dataGridView1.DataSource = _content.DataSet;
			dataGridView1.DataMember = _content.DataTable.TableName;
		}

		private void m_btnOk_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// For example, 2 returns the warning image, while 5 returns null even though the list
		/// holds a sixth image.
		/// </summary>
		private Bitmap GetStatusImage(int index)
		{
			// Accepts CheckIcon through AboutIcon; anything else yields null.
			if (index < CheckIcon || index > AboutIcon)
			{
				return null;
			}
			return m_imageListStatus.Images[index] as Bitmap;
		}


		/// <summary>
		/// One style object is shared by every header cell, so a later change to cs would affect
		/// all columns. Called from Load after visual header styles are turned off.
		/// </summary>
		private void ForceColumnStyle()
		{
			// Fixes a problem that was only apparant on XP
			// systems where the User Account was set to 'Classic' style. 
			// Columns in the advanced view had black background with black font.
			DataGridViewCellStyle cs = new DataGridViewCellStyle();
			cs.BackColor = Color.Navy;
			cs.Font = new Font("Arial", 10, FontStyle.Bold);
			cs.ForeColor = Color.White;
			cs.SelectionBackColor = SystemColors.Highlight;
			cs.SelectionForeColor = Color.Navy;
			cs.Alignment = DataGridViewContentAlignment.MiddleLeft;
			cs.Padding = new Padding(2, 2, 2, 2);
			foreach (DataGridViewColumn column in dataGridView1.Columns)
			{
				column.HeaderCell.Style = cs;
			}
		}

		private void ShowDetail(string device, Bitmap image, string status, string message, string[] buttons, string[] actions)
		{
			// SelectionChanged always passes two button names and two actions.
			this._visaOpenDetailControl.SetDetails(device, image, status, message, buttons, actions);
		}

		/// <summary>
		/// The error panel takes the grid's size and location, so it fills the area the grid and
		/// detail control leave empty.
		/// </summary>
		private void ShowAlternateErrorDisplay()
		{
			dataGridView1.Visible = false;
			_visaOpenDetailControl.Visible = false;
			_niErrorPanel.Size = dataGridView1.Size;
			_niErrorPanel.Location = dataGridView1.Location;
			_niErrorPanel.Visible = true;

		}
		private void ShowNormalDataDisplay()
		{
			_niErrorPanel.Visible = false;
			dataGridView1.Visible = true;
			_visaOpenDetailControl.Visible = true;
		}

		/// <summary>
		/// Centres toCenter on target's midpoint using integer halves. For example, with target Top
		/// 100 and Height 50, the centre is 125, and a 20-pixel-high control gets Top 115.
		/// </summary>
		private void CenterControlOverTarget(System.Windows.Forms.Control toCenter, System.Windows.Forms.Control target)
		{
			int targetCenterY = target.Top + (target.Height / 2);
			int targetCenterX = target.Left + (target.Width / 2);
			toCenter.Top = targetCenterY - (toCenter.Height / 2);
			toCenter.Left = targetCenterX - (toCenter.Width / 2);
		}
		#endregion

		#region Callbacks

		/// <summary>
		/// Reads the id from column 0 of the first selected row, parses it, and uses it as a row
		/// position in the rollup table rather than as the grid row number. A cell reading "3"
		/// selects table row 3.
		/// </summary>
		private void dataGridView1_SelectionChanged(object sender, EventArgs e)
		{
			DataGridView grid = sender as DataGridView;
			if (grid == null)
			{
				return;
			}
			// Beware that there are also columns and cells in a row
			// Column-0 (table id), Column-1 (icon), Column-2 (device),
			// Column-3 (the alias) Column-4 (tooltip), Column-5 (detailed message)
			DataGridViewSelectedRowCollection sr = grid.SelectedRows;
			if (sr == null || sr.Count == 0)
			{
				return;
			}
			DataGridViewRow row = sr[0];
			if (row == null)
			{
				return;
			}
			int index = -1;
			bool status = Int32.TryParse(row.Cells[0].FormattedValue.ToString(), out index);
			if (!status)
			{
				return;
			}
			// The range check uses the grid's row count, not the table's.
			if (index < 0 || index >= dataGridView1.Rows.Count)
			{
				return;
			}
			DataRow r = _content.DataTable.Rows[index];
			string visaId = VisaOpenRollup.GetRowVisaId(r);
			Bitmap image = VisaOpenRollup.GetRowStatusIcon(r);
			string message = VisaOpenRollup.GetRowDetailedDiscussion(r);
			string statusLine = VisaOpenRollup.GetRowStatusMessage(r);
			string[] buttonNames = new string[]{
												   VisaOpenRollup.GetRowButton1Name(r), 
												   VisaOpenRollup.GetRowButton2Name(r)
											   };
			string[] buttonActions = new string[]{
													 VisaOpenRollup.GetRowButton1Action(r), 
													 VisaOpenRollup.GetRowButton2Action(r)
												 };
			ShowDetail(visaId, image, statusLine, message, buttonNames, buttonActions);
		}


		/// <summary>
		/// Turning off EnableHeadersVisualStyles lets ForceColumnStyle's header style show. With
		/// AutoGenerateColumns off, only the designer columns appear, bound through their
		/// DataPropertyName.
		/// </summary>
		private void VisaOpenReportDialog_Load(object sender, EventArgs e)
		{
			// When the cell style was specified in the DataGridView: ColumnHeaderdefaultCellStyle
			// attribute, then changes where not effective. It only works if the EnableHeaderVisualStyles = false
			// and DataGridView.RowHeadersDefaultCellStyle = the same values
			dataGridView1.EnableHeadersVisualStyles = false;
			dataGridView1.AutoGenerateColumns = false;
			ForceColumnStyle();
			ShowNormalDataDisplay();
		}



		#endregion

		private void m_btnRefresh_Click(object sender, EventArgs e)
		{
			InitiateReport();
		}

		/// <summary>
		/// Starting in Shown rather than Load means the form is already on screen when the busy
		/// state appears.
		/// </summary>
		private void VisaOpenReportDialog_Shown(object sender, EventArgs e)
		{
			InitiateReport();
		}

		#region m_visaOpenDetailControl callback
		/// <summary>
		/// Enum.Parse turns the action name into a VisaOpenButtonActions value, and the switch maps
		/// that value to a help keyword; unlisted values use the general keyword. Any exception in
		/// the block, whether from Parse or from ShowHelp, is caught and logged with the data
		/// string.
		/// </summary>
		private void m_visaOpenDetailControl_VisaOpenDetailEvent(int index, string data)
		{
			// Assert - data has the name of the desired action from within the
			// VisaOpenButtonAction.cs enumeration
			try
			{
				VisaOpenButtonActions action = (VisaOpenButtonActions)Enum.Parse(typeof(VisaOpenButtonActions), data);
				string helpIndex = string.Empty;
				switch (action)
				{
					case VisaOpenButtonActions.GeneralInformationAboutHiddenInterfaces:
						helpIndex = "Hidden Interfaces";
						break;
					case VisaOpenButtonActions.GeneralVisaConfiguration:
						helpIndex = "General VISA Configuration";
						break;
					case VisaOpenButtonActions.HowToDisablePassport:
						helpIndex = "disabling NI-VISA passport";
						break;
					case VisaOpenButtonActions.HowToEnablePassport:
						helpIndex = "enabling NI-VISA passport";
						break;
					case VisaOpenButtonActions.WhatIsAnUnreachableDevice:
						helpIndex = "Unreachable Device";
						break;
					case VisaOpenButtonActions.WhyDoesTheVisaNameChange:
						helpIndex = "VISA Name Change";
						break;
					case VisaOpenButtonActions.WhyNotVisibleInViFindRsrc:
						helpIndex = "Devices not visible in viFindRSC";
						break;
					case VisaOpenButtonActions.NonNIVisaConflicts:
						helpIndex = "Other Vendor VISAs";
						break;
					default:
						helpIndex = "VISA Open Reports";
						break;
				}
				this._help.ShowHelp(this, System.Windows.Forms.HelpNavigator.KeywordIndex, helpIndex);
			}
			catch
			{
				IoLog.Message(System.String.Format("Unknown VisaOpen Detail Action string: {0}", data), "VisaOpen");
			}
		}

		#endregion

		private void label7_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The brush runs from GradientColorTo at the top to GradientColorFrom at the bottom, so
		/// the darker blue is at the top; the using block disposes the brush after each paint.
		/// </summary>
		private void pbBackground_Paint(object sender, PaintEventArgs e)
		{
			Color GradientColorFrom = Color.FromArgb(171, 198, 251);
			Color GradientColorTo = Color.FromArgb(92, 131, 206);
			PictureBox pb = sender as PictureBox;
			Rectangle gradientArea = pb.ClientRectangle;
			using (Brush BackHeaderLinearBrush = new System.Drawing.Drawing2D.LinearGradientBrush(gradientArea, GradientColorTo, GradientColorFrom, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(BackHeaderLinearBrush, gradientArea);
			}
		}

		private void m_btnHelp_Click(object sender, EventArgs e)
		{
			// Lauch help for VisaOpenReports Document
			string helpIndex = "VISA Open Reports";
			// Opens the general report topic, the same keyword the detail handler uses as its
			// default.
			_help.ShowHelp(this, System.Windows.Forms.HelpNavigator.KeywordIndex, helpIndex);
		}

		/// <summary>
		/// Setting the flag before releasing the instance makes background work that has not
		/// finished stop at its next check, and the next CreateInstance builds a new form. The
		/// close itself is never cancelled.
		/// </summary>
		private void VisaOpenReportDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			this._formClosing = true;
			ReleaseInstance();
		}

		private void btnNiErrorPanelMoreInfo_Click(object sender, EventArgs e)
		{
			// Show the help topic about conflicts.
			string helpIndex = "Conflict";
			// Opened from the error panel that ShowAlternateErrorDisplay shows.
			_help.ShowHelp(this, System.Windows.Forms.HelpNavigator.KeywordIndex, helpIndex);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Owns the status image list; it is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelHeader;
		private System.Windows.Forms.Label lblReportHeader;
		private System.Windows.Forms.Label lblConflictReport;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblVendors;
		private System.Windows.Forms.FlowLayoutPanel flowContext;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.DataGridViewTextBoxColumn IdCol;
		private System.Windows.Forms.DataGridViewImageColumn Status;
		private System.Windows.Forms.DataGridViewTextBoxColumn Device;
		private System.Windows.Forms.DataGridViewTextBoxColumn VisaAlias;
		private System.Windows.Forms.DataGridViewTextBoxColumn Manager;
		private System.Windows.Forms.DataGridViewTextBoxColumn Reported;
		private System.Windows.Forms.DataGridViewTextBoxColumn Discussion;
		private System.Windows.Forms.DataGridViewTextBoxColumn Detail;
		private System.Windows.Forms.Button m_btnOk;
		private System.Windows.Forms.Button m_btnHelp;
		private System.Windows.Forms.ImageList m_imageListStatus;
		private System.Windows.Forms.Button m_btnRefresh;
		private System.Windows.Forms.Label lblVendors2;
		private System.Windows.Forms.Label lblVendors3;
		private System.Windows.Forms.Label lblPassport;
		private System.Windows.Forms.PictureBox pbBackground;
		private VisaOpenDetailControl _visaOpenDetailControl;
		private System.Windows.Forms.Label lblVisaCom;
		private Agilent.TMFramework.Connectivity.Model.Controls.ActivityIndicator activityIndicator1;
		private System.Windows.Forms.FlowLayoutPanel _niErrorPanel;
		private System.Windows.Forms.Label _lblNIErrorHeader;
		private System.Windows.Forms.Label _lblError1;
		private System.Windows.Forms.Label _lblError2;
		private System.Windows.Forms.Label _lblError3;
		private System.Windows.Forms.Label _lblConflictList;
		private System.Windows.Forms.Button btnNiErrorPanelMoreInfo;

		/// <summary>
		/// Disposes components only when called with disposing true, then defers to the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls, applies their resources and wires the grid selection, button,
		/// detail callback, Load, Shown and FormClosing handlers. Grid columns bind to the rollup
		/// table by DataPropertyName, and the image list key order matches the icon constants.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisaOpenReportDialog));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			this.flowLayoutPanelHeader = new System.Windows.Forms.FlowLayoutPanel();
			this.lblReportHeader = new System.Windows.Forms.Label();
			this.lblConflictReport = new System.Windows.Forms.Label();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblVendors = new System.Windows.Forms.Label();
			this.lblVendors2 = new System.Windows.Forms.Label();
			this.lblVendors3 = new System.Windows.Forms.Label();
			this.lblPassport = new System.Windows.Forms.Label();
			this.flowContext = new System.Windows.Forms.FlowLayoutPanel();
			this.label3 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.lblVisaCom = new System.Windows.Forms.Label();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.IdCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Status = new System.Windows.Forms.DataGridViewImageColumn();
			this.Device = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.VisaAlias = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Manager = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Reported = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Discussion = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Detail = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.m_btnHelp = new System.Windows.Forms.Button();
			this.m_imageListStatus = new System.Windows.Forms.ImageList(this.components);
			this.m_btnRefresh = new System.Windows.Forms.Button();
			this.pbBackground = new System.Windows.Forms.PictureBox();
			this._niErrorPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._lblNIErrorHeader = new System.Windows.Forms.Label();
			this._lblError1 = new System.Windows.Forms.Label();
			this._lblError2 = new System.Windows.Forms.Label();
			this._lblError3 = new System.Windows.Forms.Label();
			this._lblConflictList = new System.Windows.Forms.Label();
			this.btnNiErrorPanelMoreInfo = new System.Windows.Forms.Button();
			this._visaOpenDetailControl = new VisaOpenDetailControl();
			this.activityIndicator1 = new Agilent.TMFramework.Connectivity.Model.Controls.ActivityIndicator();
			this.flowLayoutPanelHeader.SuspendLayout();
			this.flowContext.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbBackground)).BeginInit();
			this._niErrorPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// flowLayoutPanelHeader
			// 
			resources.ApplyResources(this.flowLayoutPanelHeader, "flowLayoutPanelHeader");
			this.flowLayoutPanelHeader.BackColor = System.Drawing.Color.DarkGray;
			this.flowLayoutPanelHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.flowLayoutPanelHeader.Controls.Add(this.activityIndicator1);
			this.flowLayoutPanelHeader.Controls.Add(this.lblReportHeader);
			this.flowLayoutPanelHeader.Controls.Add(this.lblConflictReport);
			this.flowLayoutPanelHeader.Controls.Add(this.lblDate);
			this.flowLayoutPanelHeader.Controls.Add(this.lblVendors);
			this.flowLayoutPanelHeader.Controls.Add(this.lblVendors2);
			this.flowLayoutPanelHeader.Controls.Add(this.lblVendors3);
			this.flowLayoutPanelHeader.Controls.Add(this.lblPassport);
			this.flowLayoutPanelHeader.Name = "flowLayoutPanelHeader";
			// 
			// lblReportHeader
			// 
			resources.ApplyResources(this.lblReportHeader, "lblReportHeader");
			this.lblReportHeader.Name = "lblReportHeader";
			// 
			// lblConflictReport
			// 
			resources.ApplyResources(this.lblConflictReport, "lblConflictReport");
			this.lblConflictReport.Name = "lblConflictReport";
			// 
			// lblDate
			// 
			resources.ApplyResources(this.lblDate, "lblDate");
			this.lblDate.Name = "lblDate";
			// 
			// lblVendors
			// 
			resources.ApplyResources(this.lblVendors, "lblVendors");
			this.lblVendors.BackColor = System.Drawing.Color.Transparent;
			this.lblVendors.Name = "lblVendors";
			// 
			// lblVendors2
			// 
			resources.ApplyResources(this.lblVendors2, "lblVendors2");
			this.lblVendors2.BackColor = System.Drawing.Color.Transparent;
			this.lblVendors2.Name = "lblVendors2";
			// 
			// lblVendors3
			// 
			resources.ApplyResources(this.lblVendors3, "lblVendors3");
			this.lblVendors3.BackColor = System.Drawing.Color.Transparent;
			this.lblVendors3.Name = "lblVendors3";
			// 
			// lblPassport
			// 
			resources.ApplyResources(this.lblPassport, "lblPassport");
			this.lblPassport.BackColor = System.Drawing.Color.Transparent;
			this.lblPassport.Name = "lblPassport";
			// 
			// flowContext
			// 
			resources.ApplyResources(this.flowContext, "flowContext");
			this.flowContext.BackColor = System.Drawing.Color.Gainsboro;
			this.flowContext.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.flowContext.Controls.Add(this.label3);
			this.flowContext.Controls.Add(this.label6);
			this.flowContext.Controls.Add(this.lblVisaCom);
			this.flowContext.Name = "flowContext";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label3.Name = "label3";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label6.Name = "label6";
			// 
			// lblVisaCom
			// 
			resources.ApplyResources(this.lblVisaCom, "lblVisaCom");
			this.lblVisaCom.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.lblVisaCom.Name = "lblVisaCom";
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(239, 232, 214);
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.dataGridView1, "dataGridView1");
			this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.Gray;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FloralWhite;
			dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(1);
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.IdCol,
			this.Status,
			this.Device,
			this.VisaAlias,
			this.Manager,
			this.Reported,
			this.Discussion,
			this.Detail});
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			this.dataGridView1.RowHeadersVisible = false;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.WhiteSmoke;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(1);
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(204, 204, 204);
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridView1.RowTemplate.Height = 26;
			this.dataGridView1.RowTemplate.ReadOnly = true;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.ShowCellErrors = false;
			this.dataGridView1.ShowEditingIcon = false;
			this.dataGridView1.ShowRowErrors = false;
			this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
			// 
			// IdCol
			// 
			this.IdCol.DataPropertyName = "IDCol";
			resources.ApplyResources(this.IdCol, "IdCol");
			this.IdCol.Name = "IdCol";
			this.IdCol.ReadOnly = true;
			// 
			// Status
			// 
			this.Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.Status.DataPropertyName = "StatusIcon";
			this.Status.HeaderText = Res.Element_TextForIcon_None;
			resources.ApplyResources(this.Status, "Status");
			this.Status.Name = "Status";
			this.Status.ReadOnly = true;
			// 
			// Device
			// 
			this.Device.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Device.DataPropertyName = "Device";
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Device.DefaultCellStyle = dataGridViewCellStyle4;
			this.Device.DividerWidth = 1;
			resources.ApplyResources(this.Device, "Device");
			this.Device.Name = "Device";
			this.Device.ReadOnly = true;
			// 
			// VisaAlias
			// 
			this.VisaAlias.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.VisaAlias.DataPropertyName = "Alias";
			resources.ApplyResources(this.VisaAlias, "VisaAlias");
			this.VisaAlias.Name = "VisaAlias";
			this.VisaAlias.ReadOnly = true;
			// 
			// Manager
			// 
			this.Manager.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.Manager.DataPropertyName = "Manager";
			dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Manager.DefaultCellStyle = dataGridViewCellStyle5;
			this.Manager.DividerWidth = 1;
			this.Manager.FillWeight = 80F;
			resources.ApplyResources(this.Manager, "Manager");
			this.Manager.Name = "Manager";
			this.Manager.ReadOnly = true;
			this.Manager.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// Reported
			// 
			this.Reported.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.Reported.DataPropertyName = "Reported";
			this.Reported.DividerWidth = 1;
			this.Reported.FillWeight = 90F;
			resources.ApplyResources(this.Reported, "Reported");
			this.Reported.Name = "Reported";
			this.Reported.ReadOnly = true;
			this.Reported.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// Discussion
			// 
			this.Discussion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Discussion.DataPropertyName = "Discussion";
			dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Discussion.DefaultCellStyle = dataGridViewCellStyle6;
			this.Discussion.DividerWidth = 1;
			resources.ApplyResources(this.Discussion, "Discussion");
			this.Discussion.Name = "Discussion";
			this.Discussion.ReadOnly = true;
			// 
			// Detail
			// 
			this.Detail.DataPropertyName = "Detail";
			resources.ApplyResources(this.Detail, "Detail");
			this.Detail.Name = "Detail";
			this.Detail.ReadOnly = true;
			// 
			// m_btnOk
			// 
			resources.ApplyResources(this.m_btnOk, "m_btnOk");
			this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.UseVisualStyleBackColor = true;
			this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
			// 
			// m_btnHelp
			// 
			resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
			this.m_btnHelp.Name = "m_btnHelp";
			this.m_btnHelp.UseVisualStyleBackColor = true;
			this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
			// 
			// m_imageListStatus
			// 
			this.m_imageListStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListStatus.ImageStream")));
			this.m_imageListStatus.TransparentColor = System.Drawing.Color.Transparent;
			this.m_imageListStatus.Images.SetKeyName(0, "check2.png");
			this.m_imageListStatus.Images.SetKeyName(1, "delete2.png");
			this.m_imageListStatus.Images.SetKeyName(2, "warning.png");
			this.m_imageListStatus.Images.SetKeyName(3, "information.png");
			this.m_imageListStatus.Images.SetKeyName(4, "about.png");
			this.m_imageListStatus.Images.SetKeyName(5, "unknown.png");
			// 
			// m_btnRefresh
			// 
			resources.ApplyResources(this.m_btnRefresh, "m_btnRefresh");
			this.m_btnRefresh.Name = "m_btnRefresh";
			this.m_btnRefresh.UseVisualStyleBackColor = true;
			this.m_btnRefresh.Click += new System.EventHandler(this.m_btnRefresh_Click);
			// 
			// pbBackground
			// 
			resources.ApplyResources(this.pbBackground, "pbBackground");
			this.pbBackground.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbBackground.Name = "pbBackground";
			this.pbBackground.TabStop = false;
			this.pbBackground.Paint += new System.Windows.Forms.PaintEventHandler(this.pbBackground_Paint);
			// 
			// _niErrorPanel
			// 
			this._niErrorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._niErrorPanel.Controls.Add(this._lblNIErrorHeader);
			this._niErrorPanel.Controls.Add(this._lblError1);
			this._niErrorPanel.Controls.Add(this._lblError2);
			this._niErrorPanel.Controls.Add(this._lblError3);
			this._niErrorPanel.Controls.Add(this._lblConflictList);
			this._niErrorPanel.Controls.Add(this.btnNiErrorPanelMoreInfo);
			resources.ApplyResources(this._niErrorPanel, "_niErrorPanel");
			this._niErrorPanel.Name = "_niErrorPanel";
			// 
			// _lblNIErrorHeader
			// 
			resources.ApplyResources(this._lblNIErrorHeader, "_lblNIErrorHeader");
			this._lblNIErrorHeader.Name = "_lblNIErrorHeader";
			// 
			// _lblError1
			// 
			resources.ApplyResources(this._lblError1, "_lblError1");
			this._lblError1.BackColor = System.Drawing.Color.Transparent;
			this._lblError1.Name = "_lblError1";
			// 
			// _lblError2
			// 
			resources.ApplyResources(this._lblError2, "_lblError2");
			this._lblError2.BackColor = System.Drawing.Color.Transparent;
			this._lblError2.Name = "_lblError2";
			// 
			// _lblError3
			// 
			resources.ApplyResources(this._lblError3, "_lblError3");
			this._lblError3.BackColor = System.Drawing.Color.Transparent;
			this._lblError3.Name = "_lblError3";
			// 
			// _lblConflictList
			// 
			resources.ApplyResources(this._lblConflictList, "_lblConflictList");
			this._lblConflictList.BackColor = System.Drawing.Color.Transparent;
			this._lblConflictList.Name = "_lblConflictList";
			// 
			// btnNiErrorPanelMoreInfo
			// 
			resources.ApplyResources(this.btnNiErrorPanelMoreInfo, "btnNiErrorPanelMoreInfo");
			this.btnNiErrorPanelMoreInfo.Name = "btnNiErrorPanelMoreInfo";
			this.btnNiErrorPanelMoreInfo.UseVisualStyleBackColor = true;
			this.btnNiErrorPanelMoreInfo.Click += new System.EventHandler(this.btnNiErrorPanelMoreInfo_Click);
			// 
			// _visaOpenDetailControl
			// 
			resources.ApplyResources(this._visaOpenDetailControl, "_visaOpenDetailControl");
			this._visaOpenDetailControl.BackColor = System.Drawing.Color.WhiteSmoke;
			this._visaOpenDetailControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._visaOpenDetailControl.Name = "_visaOpenDetailControl";
			this._visaOpenDetailControl.VisaOpenDetailEvent += new VisaOpenDetailControl.VisaOpenDetailCallback(this.m_visaOpenDetailControl_VisaOpenDetailEvent);
			// 
			// activityIndicator1
			// 
			resources.ApplyResources(this.activityIndicator1, "activityIndicator1");
			this.activityIndicator1.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.activityIndicator1.Counter = 0;
			this.activityIndicator1.MinimumSize = new System.Drawing.Size(40, 40);
			this.activityIndicator1.Name = "activityIndicator1";
			this.activityIndicator1.TimeStep = 200;
			// 
			// VisaOpenReportDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
			this.Controls.Add(this._niErrorPanel);
			this.Controls.Add(this.m_btnRefresh);
			this.Controls.Add(this._visaOpenDetailControl);
			this.Controls.Add(this.m_btnHelp);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.dataGridView1);
			this.Controls.Add(this.flowContext);
			this.Controls.Add(this.flowLayoutPanelHeader);
			this.Controls.Add(this.pbBackground);
			this.Name = "VisaOpenReportDialog";
			this.Load += new System.EventHandler(this.VisaOpenReportDialog_Load);
			this.Shown += new System.EventHandler(this.VisaOpenReportDialog_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VisaOpenReportDialog_FormClosing);
			this.flowLayoutPanelHeader.ResumeLayout(false);
			this.flowLayoutPanelHeader.PerformLayout();
			this.flowContext.ResumeLayout(false);
			this.flowContext.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbBackground)).EndInit();
			this._niErrorPanel.ResumeLayout(false);
			this._niErrorPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
