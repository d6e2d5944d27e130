/*
 * Displays the result of opening a VISA device (device name, optional bitmap, status and message)
 * together with up to three action buttons. SetDetails fills and shows all of these. It first
 * hides every button, then shows one button per non-empty label and stores the caller's action
 * strings. Clear only hides the controls; their text and the stored actions stay. Each button
 * click raises VisaOpenDetailEvent with the button's zero-based position and the action string
 * stored at that position, so SetDetails must run before a click carries meaningful data.
 */
namespace Agilent.TMFramework.Connectivity
{
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Shows the details of opening a VISA device, with up to three action buttons.
/// </summary>
public class VisaOpenDetailControl : System.Windows.Forms.UserControl
{
  private System.ComponentModel.IContainer components;
  private System.Windows.Forms.PictureBox _pictureBox1;
  private System.Windows.Forms.Label _lblStatus;
  private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel1;
  private System.Windows.Forms.Label _lblMessage;
  private System.Windows.Forms.FlowLayoutPanel _flowButtons;
  private System.Windows.Forms.Button _button1;
  private System.Windows.Forms.Button _button2;
  private System.Windows.Forms.Button _button3;
  private System.Windows.Forms.Label _lblHeader;
  private System.Windows.Forms.Label _lblDevice;

  /// <summary>
  /// Subscribers receive the button's index (0 to 2) and the action string that SetDetails stored
  /// for that index.
  /// </summary>
  public delegate void VisaOpenDetailCallback(int index, string data);
  public event VisaOpenDetailCallback VisaOpenDetailEvent;

  private System.Windows.Forms.Button[] _actualButtons;
  /// <summary>
  /// Starts as three null strings; SetDetails replaces the whole array with the caller's actions
  /// array.
  /// </summary>
  private string[] _buttonData = new string[3];

  public VisaOpenDetailControl()
  {
    // This call is required by the Windows.Forms Designer.
    InitializeComponent();
    // Built after InitializeComponent, which creates the buttons. Position i here is button i+1
    // and matches index i of the labels and actions passed to SetDetails.
    _actualButtons = new Button[] {_button1, _button2, _button3};
  } // VisaOpenDetailControl

  public void SetDetails(string device, System.Drawing.Bitmap symbol, string status, string message,
    string [] buttons, string [] actions)
  {
    _lblHeader.Visible = true;
    _lblDevice.Text = device;
    _lblDevice.Visible = true;
    if (symbol != null)
    {
      _pictureBox1.Image = symbol;
      // The picture box is sized to the bitmap, so the image appears at its own size.
      _pictureBox1.Width = symbol.Width;
      _pictureBox1.Height = symbol.Height;
      _pictureBox1.Visible = true;
    } // if
    else
    {
      _pictureBox1.Visible = false;
    } // else

    _lblStatus.Text = status;
    _lblStatus.Visible = true;
    _lblMessage.Text = message;
    _lblMessage.Visible = true;
    // All buttons are hidden first, so slots that the new labels do not cover lose any button
    // shown by an earlier call.
    for (int index = 0; index < _actualButtons.Length; ++index)
    {
      _actualButtons[index].Visible = false;
    } // for
    if (buttons != null)
    {
      // Example: labels {"Retry", ""} show button 1 as Retry and keep buttons 2 and 3 hidden;
      // clicking it then sends index 0 with actions[0]. At most three labels are expected, one per
      // button.
      for (int buttonIndex = 0; buttonIndex < buttons.Length; ++buttonIndex)
      {
        if ((buttons[buttonIndex] == null) || (buttons[buttonIndex].Length == 0))
        {
          _actualButtons[buttonIndex].Visible = false;
        } // if
        else
        {
          _actualButtons[buttonIndex].Text = buttons[buttonIndex];
          _actualButtons[buttonIndex].Visible = true;
        } // else
      } // for

      // When buttons is null, every button stays hidden and the previously stored actions are
      // kept.
      _buttonData = actions;
    } // if
  } // SetDetails

  /// <summary>
  /// Clear only hides the controls; the texts, the image and the stored actions remain until the
  /// next SetDetails.
  /// </summary>
  public void Clear()
  {
    _lblHeader.Visible = false;
    _lblDevice.Visible = false;
    _pictureBox1.Visible = false;
    _lblStatus.Visible = false;
    _lblMessage.Visible = false;
    for (int index = 0; index < _actualButtons.Length; ++index)
    {
      _actualButtons[index].Visible = false;
    } // for
  } // Clear

  protected override void Dispose(bool disposing)
  {
    if( disposing )
    {
      if(components != null)
      {
        components.Dispose();
      }
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisaOpenDetailControl));
    this._pictureBox1 = new System.Windows.Forms.PictureBox();
    this._lblStatus = new System.Windows.Forms.Label();
    this._tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
    this._lblMessage = new System.Windows.Forms.Label();
    this._flowButtons = new System.Windows.Forms.FlowLayoutPanel();
    this._button1 = new System.Windows.Forms.Button();
    this._button2 = new System.Windows.Forms.Button();
    this._button3 = new System.Windows.Forms.Button();
    this._lblHeader = new System.Windows.Forms.Label();
    this._lblDevice = new System.Windows.Forms.Label();
    ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
    this._tableLayoutPanel1.SuspendLayout();
    this._flowButtons.SuspendLayout();
    this.SuspendLayout();
    // 
    // _pictureBox1
    // 
    resources.ApplyResources(this._pictureBox1, "_pictureBox1");
    this._pictureBox1.Name = "_pictureBox1";
    this._pictureBox1.TabStop = false;
    // 
    // _lblStatus
    // 
    resources.ApplyResources(this._lblStatus, "_lblStatus");
    this._lblStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this._lblStatus.Name = "_lblStatus";
    // 
    // _tableLayoutPanel1
    // 
    resources.ApplyResources(this._tableLayoutPanel1, "_tableLayoutPanel1");
    this._tableLayoutPanel1.Controls.Add(this._lblMessage, 0, 0);
    this._tableLayoutPanel1.Controls.Add(this._flowButtons, 1, 0);
    this._tableLayoutPanel1.Name = "_tableLayoutPanel1";
    // 
    // _lblMessage
    // 
    resources.ApplyResources(this._lblMessage, "_lblMessage");
    this._lblMessage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this._lblMessage.Name = "_lblMessage";
    // 
    // _flowButtons
    // 
    this._flowButtons.Controls.Add(this._button1);
    this._flowButtons.Controls.Add(this._button2);
    this._flowButtons.Controls.Add(this._button3);
    resources.ApplyResources(this._flowButtons, "_flowButtons");
    this._flowButtons.Name = "_flowButtons";
    // 
    // _button1
    // 
    resources.ApplyResources(this._button1, "_button1");
    this._button1.Name = "_button1";
    this._button1.UseVisualStyleBackColor = true;
    this._button1.Click += new System.EventHandler(this._button1_Click);
    // 
    // _button2
    // 
    resources.ApplyResources(this._button2, "_button2");
    this._button2.Name = "_button2";
    this._button2.UseVisualStyleBackColor = true;
    this._button2.Click += new System.EventHandler(this._button2_Click);
    // 
    // _button3
    // 
    resources.ApplyResources(this._button3, "_button3");
    this._button3.Name = "_button3";
    this._button3.UseVisualStyleBackColor = true;
    this._button3.Click += new System.EventHandler(this._button3_Click);
    // 
    // _lblHeader
    // 
    resources.ApplyResources(this._lblHeader, "_lblHeader");
    this._lblHeader.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this._lblHeader.Name = "_lblHeader";
    // 
    // _lblDevice
    // 
    resources.ApplyResources(this._lblDevice, "_lblDevice");
    this._lblDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this._lblDevice.Name = "_lblDevice";
    // 
    // VisaOpenDetailControl
    // 
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
    resources.ApplyResources(this, "$this");
    this.Controls.Add(this._pictureBox1);
    this.Controls.Add(this._lblDevice);
    this.Controls.Add(this._lblHeader);
    this.Controls.Add(this._tableLayoutPanel1);
    this.Controls.Add(this._lblStatus);
    this.Name = "VisaOpenDetailControl";
    ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
    this._tableLayoutPanel1.ResumeLayout(false);
    this._tableLayoutPanel1.PerformLayout();
    this._flowButtons.ResumeLayout(false);
    this._flowButtons.PerformLayout();
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  private void _button1_Click(object sender, System.EventArgs e)
  {
    // With no subscribers, a click does nothing.
    if (VisaOpenDetailEvent != null)
    {
      // Send to subscribers.
      VisaOpenDetailEvent(0, _buttonData[0]); // Notify the subscribers of the event.
    } // if
  } // _button1_Click

  private void _button2_Click(object sender, System.EventArgs e)
  {
    if (VisaOpenDetailEvent != null)
    {
      // Send to subscribers.
      VisaOpenDetailEvent(1, _buttonData[1]); // Notify the subscribers of the event.
    } // if
  } // _button2_Click

  private void _button3_Click(object sender, System.EventArgs e)
  {
    if (VisaOpenDetailEvent != null)
    {
      // Send to subscribers.
      VisaOpenDetailEvent(2, _buttonData[2]); // Notify the subscribers of the event.
    } // if
  } // _button3_Click
} // VisaOpenDetailControl
}
