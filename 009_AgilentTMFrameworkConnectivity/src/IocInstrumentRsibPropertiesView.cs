using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Agilent.TMFramework.Connectivity {
/// <summary>
/// Properties view for IocInstrumentRsib. Displays and allows editing of all
/// properties found on the IocInstrumentRsib element.
/// </summary>
public class IocInstrumentRsibPropertiesView : IocInstrumentPropertiesView
{

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

#region IocInstrumentRsib PropertiesView Controls Declaration
    private System.Windows.Forms.Label m_hostNameLabel;
    private System.Windows.Forms.Label m_ipAddressLabel;

    private System.Windows.Forms.TextBox m_hostNameTextBox;
    private VisaAddressControl m_visaAddressControl;
    private HorizontalRuleControl m_horizontalRuleControl1;
    private InstrumentIdentificationControl m_instrumentIdentificationControl;
    private HorizontalRuleControl m_horizontalRuleControl2;
    private SiclAddressControl m_siclAddressControl;
    private AutoIdentifyControl m_autoIdentifyControl;
    private AddressCheckControl m_addressCheckControl;
    private System.Windows.Forms.Button m_moreButton;
    private System.Windows.Forms.Button m_lessButton;
    private System.Windows.Forms.PictureBox m_productPictureBox;
    private System.Windows.Forms.ToolTip m_toolTips;
#endregion

    /// <summary>
    /// The IocInstrumentRsib element represented by this view.
    /// </summary>
    private IocInstrumentRsib m_IocInstrumentRsib;

#region Wizard-generated code do not edit
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() 
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentRsibPropertiesView));
        this.m_hostNameLabel = new System.Windows.Forms.Label();
        this.m_ipAddressLabel = new System.Windows.Forms.Label();
        this.m_hostNameTextBox = new System.Windows.Forms.TextBox();
        this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
        this.m_moreButton = new System.Windows.Forms.Button();
        this.m_lessButton = new System.Windows.Forms.Button();
        this.m_productPictureBox = new System.Windows.Forms.PictureBox();
        this.m_visaAddressControl = new Agilent.TMFramework.Connectivity.VisaAddressControl();
        this.m_horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
        this.m_instrumentIdentificationControl = new Agilent.TMFramework.Connectivity.InstrumentIdentificationControl();
        this.m_horizontalRuleControl2 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
        this.m_siclAddressControl = new Agilent.TMFramework.Connectivity.SiclAddressControl();
        this.m_autoIdentifyControl = new Agilent.TMFramework.Connectivity.AutoIdentifyControl();
        this.m_addressCheckControl = new Agilent.TMFramework.Connectivity.AddressCheckControl();
        ((System.ComponentModel.ISupportInitialize)(this.m_productPictureBox)).BeginInit();
        this.SuspendLayout();
        // 
        // m_hostNameLabel
        // 
        resources.ApplyResources(this.m_hostNameLabel, "m_hostNameLabel");
        this.m_hostNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.m_hostNameLabel.Name = "m_hostNameLabel";
        this.m_toolTips.SetToolTip(this.m_hostNameLabel, resources.GetString("m_hostNameLabel.ToolTip"));
        // 
        // m_ipAddressLabel
        // 
        resources.ApplyResources(this.m_ipAddressLabel, "m_ipAddressLabel");
        this.m_ipAddressLabel.Name = "m_ipAddressLabel";
        this.m_toolTips.SetToolTip(this.m_ipAddressLabel, resources.GetString("m_ipAddressLabel.ToolTip"));
        // 
        // m_hostNameTextBox
        // 
        resources.ApplyResources(this.m_hostNameTextBox, "m_hostNameTextBox");
        this.m_hostNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.m_hostNameTextBox.Name = "m_hostNameTextBox";
        this.m_hostNameTextBox.ReadOnly = true;
        this.m_hostNameTextBox.TabStop = false;
        this.m_toolTips.SetToolTip(this.m_hostNameTextBox, resources.GetString("m_hostNameTextBox.ToolTip"));
        // 
        // m_moreButton
        // 
        resources.ApplyResources(this.m_moreButton, "m_moreButton");
        this.m_moreButton.BackColor = System.Drawing.SystemColors.Control;
        this.m_moreButton.Name = "m_moreButton";
        this.m_toolTips.SetToolTip(this.m_moreButton, resources.GetString("m_moreButton.ToolTip"));
        this.m_moreButton.UseVisualStyleBackColor = false;
        this.m_moreButton.Click += new System.EventHandler(this.m_moreButton_Click);
        // 
        // m_lessButton
        // 
        resources.ApplyResources(this.m_lessButton, "m_lessButton");
        this.m_lessButton.BackColor = System.Drawing.SystemColors.Control;
        this.m_lessButton.Name = "m_lessButton";
        this.m_toolTips.SetToolTip(this.m_lessButton, resources.GetString("m_lessButton.ToolTip"));
        this.m_lessButton.UseVisualStyleBackColor = false;
        this.m_lessButton.Click += new System.EventHandler(this.m_lessButton_Click);
        // 
        // m_productPictureBox
        // 
        resources.ApplyResources(this.m_productPictureBox, "m_productPictureBox");
        this.m_productPictureBox.Name = "m_productPictureBox";
        this.m_productPictureBox.TabStop = false;
        this.m_toolTips.SetToolTip(this.m_productPictureBox, resources.GetString("m_productPictureBox.ToolTip"));
        // 
        // m_visaAddressControl
        // 
        resources.ApplyResources(this.m_visaAddressControl, "m_visaAddressControl");
        this.m_visaAddressControl.Name = "m_visaAddressControl";
        this.m_visaAddressControl.TabStop = false;
        this.m_visaAddressControl.VisaAddress = "";
        // 
        // m_horizontalRuleControl1
        // 
        resources.ApplyResources(this.m_horizontalRuleControl1, "m_horizontalRuleControl1");
        this.m_horizontalRuleControl1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
        this.m_horizontalRuleControl1.Name = "m_horizontalRuleControl1";
        this.m_horizontalRuleControl1.TabStop = false;
        // 
        // m_instrumentIdentificationControl
        // 
        this.m_instrumentIdentificationControl.AlternativeIdentification = "";
        this.m_instrumentIdentificationControl.AlternativeIdentificationAvailable = false;
        resources.ApplyResources(this.m_instrumentIdentificationControl, "m_instrumentIdentificationControl");
        this.m_instrumentIdentificationControl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
        this.m_instrumentIdentificationControl.FirmwareRevision = "";
        this.m_instrumentIdentificationControl.IdnAvailable = true;
        this.m_instrumentIdentificationControl.IdnString = "";
        this.m_instrumentIdentificationControl.Manufacturer = "";
        this.m_instrumentIdentificationControl.ModelCode = "";
        this.m_instrumentIdentificationControl.Name = "m_instrumentIdentificationControl";
        this.m_instrumentIdentificationControl.SerialNumber = "";
        this.m_instrumentIdentificationControl.TabStop = false;
        // 
        // m_horizontalRuleControl2
        // 
        resources.ApplyResources(this.m_horizontalRuleControl2, "m_horizontalRuleControl2");
        this.m_horizontalRuleControl2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
        this.m_horizontalRuleControl2.Name = "m_horizontalRuleControl2";
        this.m_horizontalRuleControl2.TabStop = false;
        // 
        // m_siclAddressControl
        // 
        resources.ApplyResources(this.m_siclAddressControl, "m_siclAddressControl");
        this.m_siclAddressControl.Name = "m_siclAddressControl";
        this.m_siclAddressControl.SiclAddress = "";
        this.m_siclAddressControl.SiclLabel = "SICL address:";
        this.m_siclAddressControl.TabStop = false;
        // 
        // m_autoIdentifyControl
        // 
        this.m_autoIdentifyControl.AutoIdentify = true;
        resources.ApplyResources(this.m_autoIdentifyControl, "m_autoIdentifyControl");
        this.m_autoIdentifyControl.Name = "m_autoIdentifyControl";
        this.m_autoIdentifyControl.TabStop = false;
        this.m_autoIdentifyControl.WebInfo = false;
        // 
        // m_addressCheckControl
        // 
        this.m_addressCheckControl.AutoCheck = true;
        resources.ApplyResources(this.m_addressCheckControl, "m_addressCheckControl");
        this.m_addressCheckControl.Name = "m_addressCheckControl";
        this.m_addressCheckControl.TabStop = false;
        // 
        // IocInstrumentRsibPropertiesView
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.m_moreButton);
        this.Controls.Add(this.m_lessButton);
        this.Controls.Add(this.m_addressCheckControl);
        this.Controls.Add(this.m_autoIdentifyControl);
        this.Controls.Add(this.m_siclAddressControl);
        this.Controls.Add(this.m_horizontalRuleControl2);
        this.Controls.Add(this.m_instrumentIdentificationControl);
        this.Controls.Add(this.m_horizontalRuleControl1);
        this.Controls.Add(this.m_visaAddressControl);
        this.Controls.Add(this.m_hostNameTextBox);
        this.Controls.Add(this.m_hostNameLabel);
        this.Controls.Add(this.m_productPictureBox);
        this.Controls.Add(this.m_ipAddressLabel);
        this.Name = "IocInstrumentRsibPropertiesView";
        this.ViewDescription = "A Tcpip instrument";
        this.ViewTitle = "RSIB Instrument Properties";
        this.Load += new System.EventHandler(this.IocInstrumentRsibPropertiesView_Load);
        this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocInstrumentRsibPropertiesView_HelpRequested);
        this.Controls.SetChildIndex(this.m_ipAddressLabel, 0);
        this.Controls.SetChildIndex(this.m_productPictureBox, 0);
        this.Controls.SetChildIndex(this.m_hostNameLabel, 0);
        this.Controls.SetChildIndex(this.m_hostNameTextBox, 0);
        this.Controls.SetChildIndex(this.m_visaAddressControl, 0);
        this.Controls.SetChildIndex(this.m_horizontalRuleControl1, 0);
        this.Controls.SetChildIndex(this.m_instrumentIdentificationControl, 0);
        this.Controls.SetChildIndex(this.m_horizontalRuleControl2, 0);
        this.Controls.SetChildIndex(this.m_siclAddressControl, 0);
        this.Controls.SetChildIndex(this.m_autoIdentifyControl, 0);
        this.Controls.SetChildIndex(this.m_addressCheckControl, 0);
        this.Controls.SetChildIndex(this.m_lessButton, 0);
        this.Controls.SetChildIndex(this.m_moreButton, 0);
        ((System.ComponentModel.ISupportInitialize)(this.m_productPictureBox)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
#endregion

    /// <summary>
    /// Changes the DetailedView to true and updates the layout.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_moreButton_Click(object sender, System.EventArgs e) {
        DetailedView = true;
        UpdateDetailedView();
    }

    /// <summary>
    /// Changes the DetailedView to false and updates the layout.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_lessButton_Click(object sender, System.EventArgs e) {
        DetailedView = false;
        UpdateDetailedView();
    }

    /// <summary>
    /// load handler for IocInstrumentRsibPropertiesView.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>       
    private void IocInstrumentRsibPropertiesView_Load(object sender, System.EventArgs e) {
        ViewTitleVisible = true;
        m_ipAddressLabel.Visible = false;
        BringChangeButtonToFront();
        UpdateDetailedView();
    }
    
    /// <summary>
    /// HelpRequested handler for the view. Starts the appropriate application
    /// help topic.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="hlpevent"></param>
    private void IocInstrumentRsibPropertiesView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
    {
        ShowHelp();
        hlpevent.Handled = true;
    }

    /// <summary>
    /// Initializes a new instance of the IocInstrumentRsibPropertiesView class.
    /// </summary>
    public IocInstrumentRsibPropertiesView()
    {
        // This call is required by the IocInstrumentRsibPropertiesView Designer.
        InitializeComponent();

        ConfigureColors();
    }

    /// <summary>
    /// Initializes a new instance of the IocInstrumentRsibPropertiesView class.
    /// </summary>
    /// <param name="element">The element being viewed.</param>
    /// <param name="model">The IocModel.</param>
    /// <param name="services">The  ApplicationServices.</param>
    public IocInstrumentRsibPropertiesView(
            IocElement element,
            IocModel model,
            ApplicationServices services
        ) : base(element, model, services)
    {
        // This call is required by the InitializeComponent method
        InitializeComponent();

        // Add settings and initialize
        SettingsConstants.InitializeSettings(m_settings);

        ConfigureColors();

        // Initialize member variables
        m_IocInstrumentRsib = (IocInstrumentRsib)element;

        // Initialize view model class variables.
        ViewDescription = ResMgr.GetString("InstrumentRsib_ViewDescription");
        ViewDescriptionVisible = true;  // show view description
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Updates the controls with information from the associated IocInstrumentRsib element.
    /// </summary>
    public override void UpdatePropertiesView()
    {
        base.UpdatePropertiesView();

        // Update base Instrument information
        string titlePrefix = ResMgr.GetString("InstrumentRsib_ViewTitle");
        titlePrefix = FormatPropertyViewTitleWithDisplayName(titlePrefix, m_IocInstrumentRsib);
        ViewTitle = titlePrefix;

        m_visaAddressControl.VisaAddress = m_IocInstrumentRsib.VisaAddress;

        if (m_IocInstrumentRsib.IdnAvailable)
            m_instrumentIdentificationControl.IdnString = m_IocInstrumentRsib.IdnString;
        else
            m_instrumentIdentificationControl.IdnString = string.Empty;
        m_instrumentIdentificationControl.IdnAvailable = m_IocInstrumentRsib.IdnAvailable;

        m_siclAddressControl.SiclAddress = m_IocInstrumentRsib.SiclAddress;

        m_autoIdentifyControl.AutoIdentify = m_IocInstrumentRsib.AutoIdentifyEnabled;

        m_addressCheckControl.AutoCheck = !m_IocInstrumentRsib.DeviceDefined;

        // Update local controls
        m_hostNameTextBox.Text = m_IocInstrumentRsib.HostName;
    }

    /// <summary>
    /// Updates the controls who change with the change to/from DetailedView.
    /// </summary>
    public override void UpdateDetailedView()
    {
        base.UpdateDetailedView();
        m_siclAddressControl.Visible = DetailedView;
        m_horizontalRuleControl2.Visible = DetailedView;
        m_autoIdentifyControl.Visible = DetailedView;
        m_addressCheckControl.Visible = DetailedView;
        m_ipAddressLabel.Visible = DetailedView;
        m_hostNameLabel.Visible = DetailedView;
        m_hostNameTextBox.Visible = DetailedView;
        m_lessButton.Visible = DetailedView;
        m_moreButton.Visible = !DetailedView;
    }

    /// <summary>
    /// Starts the appropriate application help topic.
    /// </summary>
    public override void ShowHelp()
    {
        string helpTarget = "RSIB instrument properties";
        ShowAceHelp(helpTarget);
    }

    /// <summary>
    /// Configures the colors for this control, in such a way that they will have the same
    /// look and feel, whether we are on a 16-bit machine or a 32-bit machine.
    /// </summary>
    private void ConfigureColors()
    {
        this.BackColor = base.BackColor;
        m_hostNameTextBox.BackColor = base.BackColor;
    }

}

}
