/*
 * Shows the properties of a serial instrument element. The element constructor keeps the element
 * cast to IocInstrumentAsrl, and UpdatePropertiesView copies its VISA and SICL addresses, IDN
 * string, auto-identify flag and address-check flag into the child controls. The More and Less
 * buttons flip the inherited DetailedView flag and then call UpdateDetailedView, which shows or
 * hides the SICL address, second rule, auto-identify and address-check controls together. The Load
 * handler also calls UpdateDetailedView, so the first display matches DetailedView, and help
 * requests are routed to ShowHelp.
 */
namespace Agilent.TMFramework.Connectivity
{
  using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

  /// <summary>
///   Summary description for InstrumentPropertiesView.
///   <para>
///     This NET class defines a view for the properties of a serial
///     instrument with a compound address implemented using a SICL and VISA address.
///   </para>
/// </summary>

public class IocInstrumentAsrlPropertiesView : IocInstrumentPropertiesView
{
  //----------------------------------------------------------------------------
  // Private local data
  //----------------------------------------------------------------------------

  private System.ComponentModel.IContainer components;

  /// <summary>
  /// Only the element constructor sets this, and UpdatePropertiesView reads every field it shows
  /// from it.
  /// </summary>
  private IocInstrumentAsrl m_IocInstrumentAsrl;

  /// <summary>
  /// Created inside components, so Dispose releases it; UpdatePropertiesView also reads the
  /// address-check tooltip text back from it.
  /// </summary>
  private System.Windows.Forms.ToolTip m_toolTips;
  private InstrumentIdentificationControl m_instrumentIdentificationControl;
  private AutoIdentifyControl m_autoIdentifyControl;
  private HorizontalRuleControl horizontalRuleControl1;
  private SiclAddressControl m_siclAddressControl;
  private VisaAddressControl m_visaAddressControl;
  private System.Windows.Forms.Button m_moreButton;
  private System.Windows.Forms.Button m_lessButton;
  private HorizontalRuleControl m_horizontalRuleControl2;
  private System.Windows.Forms.PictureBox pictureBox1;
  private AddressCheckControl m_addressCheckControl;
  
#region Class property definitions
#endregion

  //---------------------------------------------------------------------------
  // Constructors and destructor
  //---------------------------------------------------------------------------

#region Constructors and destructor
  // Constructor for the InstrumentPropertiesView view class.
  public IocInstrumentAsrlPropertiesView()
  {
    //
    // Required for Windows Form Designer support.
    //
    InitializeComponent();

    ConfigureColors();
  }


  // Constructor for the InstrumentPropertiesView view class.
  public IocInstrumentAsrlPropertiesView(IocElement element,
                                     IocModel model, ApplicationServices services)
    : base(element, model, services)
  {
    //
    // Required for Windows Form Designer support.
    //
    InitializeComponent();

    // Runs after InitializeComponent, so the resources applied there are already in place when the
    // colour is assigned.
    ConfigureColors();

    // A C# cast, so an element of another type throws InvalidCastException here; this view only
    // accepts serial instruments.
    m_IocInstrumentAsrl = (IocInstrumentAsrl) element;
    
  }


#endregion

  //---------------------------------------------------------------------------
  // Cleaning up
  //---------------------------------------------------------------------------

#region Cleaning up
  /// <summary>
  /// Clean up any resources being used.
  /// </summary>

  protected override void Dispose( bool disposing )
    {
  if( disposing )
  {
    if (components != null) 
    {
      // The container owns the ToolTip created in InitializeComponent, so disposing it releases
      // the tooltips too.
      components.Dispose();
    }
  }
  base.Dispose( disposing );
    }


#endregion

#region Windows Form Designer generated code
  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentAsrlPropertiesView));
    this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
    this.m_moreButton = new System.Windows.Forms.Button();
    this.m_lessButton = new System.Windows.Forms.Button();
    this.m_addressCheckControl = new Agilent.TMFramework.Connectivity.AddressCheckControl();
    this.pictureBox1 = new System.Windows.Forms.PictureBox();
    this.m_instrumentIdentificationControl = new Agilent.TMFramework.Connectivity.InstrumentIdentificationControl();
    this.m_autoIdentifyControl = new Agilent.TMFramework.Connectivity.AutoIdentifyControl();
    this.horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
    this.m_horizontalRuleControl2 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
    this.m_siclAddressControl = new Agilent.TMFramework.Connectivity.SiclAddressControl();
    this.m_visaAddressControl = new Agilent.TMFramework.Connectivity.VisaAddressControl();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
    this.SuspendLayout();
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
    // m_addressCheckControl
    // 
    this.m_addressCheckControl.AutoCheck = true;
    resources.ApplyResources(this.m_addressCheckControl, "m_addressCheckControl");
    this.m_addressCheckControl.Name = "m_addressCheckControl";
    this.m_addressCheckControl.TabStop = false;
    this.m_toolTips.SetToolTip(this.m_addressCheckControl, resources.GetString("m_addressCheckControl.ToolTip"));
    // 
    // pictureBox1
    // 
    resources.ApplyResources(this.pictureBox1, "pictureBox1");
    this.pictureBox1.Name = "pictureBox1";
    this.pictureBox1.TabStop = false;
    this.m_toolTips.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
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
    // m_autoIdentifyControl
    // 
    this.m_autoIdentifyControl.AutoIdentify = true;
    resources.ApplyResources(this.m_autoIdentifyControl, "m_autoIdentifyControl");
    this.m_autoIdentifyControl.Name = "m_autoIdentifyControl";
    this.m_autoIdentifyControl.TabStop = false;
    this.m_autoIdentifyControl.WebInfo = false;
    // 
    // horizontalRuleControl1
    // 
    resources.ApplyResources(this.horizontalRuleControl1, "horizontalRuleControl1");
    this.horizontalRuleControl1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
    this.horizontalRuleControl1.Name = "horizontalRuleControl1";
    this.horizontalRuleControl1.TabStop = false;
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
    // m_visaAddressControl
    // 
    resources.ApplyResources(this.m_visaAddressControl, "m_visaAddressControl");
    this.m_visaAddressControl.Name = "m_visaAddressControl";
    this.m_visaAddressControl.TabStop = false;
    this.m_visaAddressControl.VisaAddress = "";
    // 
    // IocInstrumentAsrlPropertiesView
    // 
    resources.ApplyResources(this, "$this");
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.Controls.Add(this.pictureBox1);
    this.Controls.Add(this.m_addressCheckControl);
    this.Controls.Add(this.m_moreButton);
    this.Controls.Add(this.m_lessButton);
    this.Controls.Add(this.m_visaAddressControl);
    this.Controls.Add(this.m_siclAddressControl);
    this.Controls.Add(this.m_horizontalRuleControl2);
    this.Controls.Add(this.horizontalRuleControl1);
    this.Controls.Add(this.m_autoIdentifyControl);
    this.Controls.Add(this.m_instrumentIdentificationControl);
    this.Name = "IocInstrumentAsrlPropertiesView";
    this.ViewTitle = "ASRL Properties";
    this.Load += new System.EventHandler(this.IocInstrumentAsrlPropertiesView_Load);
    this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocInstrumentAsrlPropertiesView_HelpRequested);
    this.Controls.SetChildIndex(this.m_instrumentIdentificationControl, 0);
    this.Controls.SetChildIndex(this.m_autoIdentifyControl, 0);
    this.Controls.SetChildIndex(this.horizontalRuleControl1, 0);
    this.Controls.SetChildIndex(this.m_horizontalRuleControl2, 0);
    this.Controls.SetChildIndex(this.m_siclAddressControl, 0);
    this.Controls.SetChildIndex(this.m_visaAddressControl, 0);
    this.Controls.SetChildIndex(this.m_lessButton, 0);
    this.Controls.SetChildIndex(this.m_moreButton, 0);
    this.Controls.SetChildIndex(this.m_addressCheckControl, 0);
    this.Controls.SetChildIndex(this.pictureBox1, 0);
    ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();

  }
#endregion
  //---------------------------------------------------------------------------
  // Control Event Handlers
  //---------------------------------------------------------------------------

  #region Control Event Handlers
  private void m_moreButton_Click(object sender, System.EventArgs e)
  {
    DetailedView = true;
    // After this call only the Less button is visible, because UpdateDetailedView shows More and
    // Less as opposites.
    UpdateDetailedView();
  }

  private void m_lessButton_Click(object sender, System.EventArgs e)
  {
    DetailedView = false;
    UpdateDetailedView();
  }

  #endregion

  //---------------------------------------------------------------------------
  // Miscellaneous Helper Routines
  //---------------------------------------------------------------------------

#region Form Event Handlers
  private void IocInstrumentAsrlPropertiesView_Load(object sender, System.EventArgs e)
  {
    // Make sure the child controls are set as they should be.
    ViewTitleVisible = true;
    ViewDescriptionVisible = true;
    BringChangeButtonToFront();
    // Applies the current DetailedView value to the detail-only controls before the view is first
    // shown.
    UpdateDetailedView();
  }

  private void IocInstrumentAsrlPropertiesView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
  {
    ShowHelp();
    // Marking the event handled stops Windows Forms from passing the same help request on to the
    // parent control.
    hlpevent.Handled = true;
  }


#endregion

  //---------------------------------------------------------------------------
  // Updating the view
  //---------------------------------------------------------------------------

  #region Updating the view.

  // Updates the serial instrument fields from the element.
  public override void UpdatePropertiesView()
  {
    base.UpdatePropertiesView();

    // Figure out title and icon to extract the proper bits from the element
    // associated with us.
    // Set the title.
    string title = string.Empty;
    string format = ResMgr.GetString("InstrumentAsrl_ViewTitle");
    // The title is a resource format string that the inherited helper combines with this element.
    title = FormatPropertyViewTitleWithDisplayName(format, m_IocInstrumentAsrl);
    ViewTitle = title;

    ViewDescription = ResMgr.GetString("InstrumentAsrl_ViewDescription");

    m_visaAddressControl.VisaAddress = m_IocInstrumentAsrl.VisaAddress;
    // Although in *COW or *COD mode *idn? will still return the previously
    // connected instrument's *idn?.  For now, we must not display that.
    if (m_IocInstrumentAsrl.IdnAvailable)
    {
      m_instrumentIdentificationControl.IdnString = m_IocInstrumentAsrl.IdnString;
    }
    else
    {
      // An unavailable IDN is shown as an empty string, so no identification text appears for this
      // element.
      m_instrumentIdentificationControl.IdnString = String.Empty;
    }
    // The control's IdnString setter above sets IdnAvailable back to true on every update, so
    // it is false only while this condition holds.
    if (!m_IocInstrumentAsrl.IdnAvailable || !m_IocInstrumentAsrl.AutoIdentifyEnabled)
    {
      // Example: with IdnAvailable true and AutoIdentifyEnabled false, the IDN text set above
      // stays in the control but is flagged unavailable. When both are true, the flag is left as
      // the IdnString setter made it.
      m_instrumentIdentificationControl.IdnAvailable = false;
    }
    m_siclAddressControl.SiclAddress = m_IocInstrumentAsrl.SiclAddress;

    // Set the auto identify control
    m_autoIdentifyControl.AutoIdentify = m_IocInstrumentAsrl.AutoIdentifyEnabled;

    // Set the address check control
    m_addressCheckControl.AutoCheck = !(m_IocInstrumentAsrl.DeviceDefined);
    
    // set the tooltip of the address check control
    m_addressCheckControl.SetTip(this.m_toolTips.GetToolTip(m_addressCheckControl));
    
  }

  // Update the whether we're in the detailed view or not.
  public override void UpdateDetailedView()
  {
    // The base update runs first; the lines below then set only this view's detail-only controls
    // from DetailedView.
    base.UpdateDetailedView();

    m_siclAddressControl.Visible = DetailedView;

    m_horizontalRuleControl2.Visible = DetailedView;

    m_autoIdentifyControl.Visible = DetailedView;

    m_addressCheckControl.Visible = DetailedView;

    m_lessButton.Visible = DetailedView;
    // More and Less are complementary. DetailedView true shows only Less and false shows only
    // More, so exactly one is visible at a time.
    m_moreButton.Visible = !DetailedView;
  }

  // Show help window for this properties view
  public override void ShowHelp()
  {
    // Show the ACE help topic.
    string topic = "serial instrument properties";
    this.ShowAceHelp(topic);
  }

  private void ConfigureColors()
  {
    this.BackColor = base.BackColor;
  }
  #endregion
}
}
