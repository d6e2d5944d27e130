/*
 * Shows the properties of a VISA alias element: the alias name in a read-only text box, its VISA
 * address, and the identification of the instrument the alias belongs to. UpdatePropertiesView
 * looks that instrument up in the model by the alias's ParentHashKey. It uses the instrument's IDN
 * string when one is available and falls back to the alternate identification otherwise. The view
 * has no detail-only controls, so UpdateDetailedView leaves everything to the base class, and help
 * requests open a fixed help topic.
 */
namespace Agilent.TMFramework.Connectivity
{
  using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

  /// <summary>
///   Summary description for IocVisaAliasPropertiesView.
///   <para>
///     This NET class defines a view for the properties of a VISA Alias.
///   </para>
/// </summary>

public class IocVisaAliasPropertiesView : IocElementPropertiesView
{
  //----------------------------------------------------------------------------
  // Private local data
  //----------------------------------------------------------------------------

  private System.ComponentModel.IContainer components;

  /// <summary>
  /// Only the element constructor sets this; UpdatePropertiesView reads the alias, the address and
  /// the parent key from it.
  /// </summary>
  private IocVisaAlias m_IocVisaAlias;

  private System.Windows.Forms.Label m_visaAliasLabel;
  private System.Windows.Forms.TextBox m_visaAliasTextBox;
  private System.Windows.Forms.ToolTip m_toolTips;
  private InstrumentIdentificationControl m_instrumentIdentificationControl;
  private HorizontalRuleControl m_horizontalRuleControl1;
  private System.Windows.Forms.Label label1;
  private System.Windows.Forms.PictureBox pictureBox1;
  private VisaAddressControl m_visaAddressControl;
  
#region Class property definitions
#endregion

  //---------------------------------------------------------------------------
  // Constructors and destructor
  //---------------------------------------------------------------------------

#region Constructors and destructor
  // Constructor for the IocVisaAliasPropertiesView view class.
  public IocVisaAliasPropertiesView()
  {
    //
    // Required for Windows Form Designer support.
    //
    InitializeComponent();

    ConfigureColors();
  }


  // Constructor for the IocVisaAliasPropertiesView view class.
  public IocVisaAliasPropertiesView(IocElement element,
                                IocModel model, ApplicationServices services)
    : base(element, model, services)
  {
    //
    // Required for Windows Form Designer support.
    //
    InitializeComponent();

    // Must follow InitializeComponent, because ConfigureColors writes to child controls that are
    // only created there and would be null before it.
    ConfigureColors();

    // A C# cast, so an element that is not an IocVisaAlias throws InvalidCastException here.
    m_IocVisaAlias = (IocVisaAlias) element;
    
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
    if ( components != null ) 
    {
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
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocVisaAliasPropertiesView));
    this.m_visaAliasLabel = new System.Windows.Forms.Label();
    this.m_visaAliasTextBox = new System.Windows.Forms.TextBox();
    this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
    this.pictureBox1 = new System.Windows.Forms.PictureBox();
    this.m_visaAddressControl = new Agilent.TMFramework.Connectivity.VisaAddressControl();
    this.m_instrumentIdentificationControl = new Agilent.TMFramework.Connectivity.InstrumentIdentificationControl();
    this.m_horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
    this.label1 = new System.Windows.Forms.Label();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
    this.SuspendLayout();
    // 
    // m_visaAliasLabel
    // 
    resources.ApplyResources(this.m_visaAliasLabel, "m_visaAliasLabel");
    this.m_visaAliasLabel.BackColor = System.Drawing.Color.Transparent;
    this.m_visaAliasLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.m_visaAliasLabel.Name = "m_visaAliasLabel";
    this.m_toolTips.SetToolTip(this.m_visaAliasLabel, resources.GetString("m_visaAliasLabel.ToolTip"));
    // 
    // m_visaAliasTextBox
    // 
    resources.ApplyResources(this.m_visaAliasTextBox, "m_visaAliasTextBox");
    this.m_visaAliasTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
    this.m_visaAliasTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
    this.m_visaAliasTextBox.Name = "m_visaAliasTextBox";
    this.m_visaAliasTextBox.ReadOnly = true;
    this.m_visaAliasTextBox.TabStop = false;
    this.m_toolTips.SetToolTip(this.m_visaAliasTextBox, resources.GetString("m_visaAliasTextBox.ToolTip"));
    // 
    // pictureBox1
    // 
    resources.ApplyResources(this.pictureBox1, "pictureBox1");
    this.pictureBox1.Name = "pictureBox1";
    this.pictureBox1.TabStop = false;
    this.m_toolTips.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
    // 
    // m_visaAddressControl
    // 
    resources.ApplyResources(this.m_visaAddressControl, "m_visaAddressControl");
    this.m_visaAddressControl.Name = "m_visaAddressControl";
    this.m_toolTips.SetToolTip(this.m_visaAddressControl, resources.GetString("m_visaAddressControl.ToolTip"));
    this.m_visaAddressControl.VisaAddress = "";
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
    // 
    // m_horizontalRuleControl1
    // 
    resources.ApplyResources(this.m_horizontalRuleControl1, "m_horizontalRuleControl1");
    this.m_horizontalRuleControl1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
    this.m_horizontalRuleControl1.Name = "m_horizontalRuleControl1";
    this.m_horizontalRuleControl1.TabStop = false;
    // 
    // label1
    // 
    resources.ApplyResources(this.label1, "label1");
    this.label1.BackColor = System.Drawing.Color.Transparent;
    this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.label1.Name = "label1";
    // 
    // IocVisaAliasPropertiesView
    // 
    resources.ApplyResources(this, "$this");
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.Controls.Add(this.m_visaAddressControl);
    this.Controls.Add(this.label1);
    this.Controls.Add(this.pictureBox1);
    this.Controls.Add(this.m_horizontalRuleControl1);
    this.Controls.Add(this.m_instrumentIdentificationControl);
    this.Controls.Add(this.m_visaAliasTextBox);
    this.Controls.Add(this.m_visaAliasLabel);
    this.Name = "IocVisaAliasPropertiesView";
    this.ViewStatusVisible = true;
    this.ViewDescriptionVisible = true;
    this.ViewTitle = "VISA Alias Properties";
    this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocVisaAliasPropertiesView_HelpRequested);
    this.Controls.SetChildIndex(this.m_visaAliasLabel, 0);
    this.Controls.SetChildIndex(this.m_visaAliasTextBox, 0);
    this.Controls.SetChildIndex(this.m_instrumentIdentificationControl, 0);
    this.Controls.SetChildIndex(this.m_horizontalRuleControl1, 0);
    this.Controls.SetChildIndex(this.pictureBox1, 0);
    this.Controls.SetChildIndex(this.label1, 0);
    this.Controls.SetChildIndex(this.m_visaAddressControl, 0);
    ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();

  }
#endregion

  //---------------------------------------------------------------------------
  // Form Event Handlers
  //---------------------------------------------------------------------------

  #region Form Event Handlers.
  #endregion

  //---------------------------------------------------------------------------
  // Updating the view
  //---------------------------------------------------------------------------

  #region Updating the view.

  // Updates the VISA alias fields from the element.
  public override void UpdatePropertiesView()
  {
    base.UpdatePropertiesView();

    // Figure out title and icon to extract the proper bits from the element
    // associated with us.
    // Set the title.
    ViewTitle = ResMgr.GetString("VisaAlias_ViewTitle");

    // Set the description, which is used as an edit tooltip.
    string desc = ResMgr.GetString("VisaAlias_ViewDescription");
    ViewDescription = desc;
    ViewDescriptionVisible = true;

    // To satisfy explicit requirement, special case.
    StatusIconVisible = false;

    // Figure out what to fill in the left panel.
    m_visaAliasTextBox.Text = m_IocVisaAlias.VisaAlias;
    m_visaAddressControl.VisaAddress = m_IocVisaAlias.VisaAddress;
    // The address control gets its tooltip from a resource string through its own SetTip method.
    m_visaAddressControl.SetTip(ResMgr.GetString("VisaAlias_VisaAddressTooltip"));


    //
    // Get stuff to fill in the right panel.
    //
    string parentHashKey = m_IocVisaAlias.ParentHashKey;
    // The model is asked for an Instrument under the alias's parent key. A null result skips the
    // block below and leaves the identification control unchanged.
    IocInstrument inst = (IocInstrument) m_IocModel.FindElement(parentHashKey,
      IocElementType.Instrument);
    if (inst != null)
    {
      if (inst.IdnAvailable)
      {
        // The IDN takes priority, and the alternate identification is used only when there is no
        // IDN. If neither is available, the control keeps the values it already holds.
        m_instrumentIdentificationControl.IdnString = inst.IdnString;
        m_instrumentIdentificationControl.IdnAvailable = true;
      }
      else if (inst.IdnAlternateAvailable)
      {
        m_instrumentIdentificationControl.AlternativeIdentification = inst.IdnAlternate;
        m_instrumentIdentificationControl.AlternativeIdentificationAvailable = true;
      }
    }

    // Aliases are known on site only, as far as we know.  Set the status message in the proper place.
    ViewStatusVisible = true;
    // The status line always shows the same resource text for an alias, whatever the element's
    // state.
    ViewStatus = ResMgr.GetString("VisaAlias_TextForIcon");
  }

  // Update the whether we're in the detailed view or not.
  public override void UpdateDetailedView()
  {
    // The alias view adds no detail-only controls, so the base class handles the whole
    // detailed-view switch.
    base.UpdateDetailedView();
  }

  // Show help window for this properties view
  public override void ShowHelp()
  {
    // Show the ACE help topic.
    string topic = "VISA alias properties";
    ShowAceHelp(topic);
  }

  private void ConfigureColors()
  {
    this.BackColor = base.BackColor;
    // The label, the read-only text box and the address control take the view's background. This
    // replaces the ControlLight colour the designer gave the text box.
    m_visaAliasLabel.BackColor = this.BackColor;
    m_visaAliasTextBox.BackColor = this.BackColor;
    m_visaAddressControl.BackColor = this.BackColor;
  }

  #endregion
  private void IocVisaAliasPropertiesView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
  {
    ShowHelp();
    // Marking the event handled keeps the help request from being passed on to the parent control.
    hlpevent.Handled = true;
  }
}
}
