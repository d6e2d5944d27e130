namespace Agilent.TMFramework.Connectivity
{
using System.Drawing;
using System.Windows.Forms;

/// <summary>
///   Summary description for TransparentTextBox.
///   <para>
///     PURPOSE IS TO NOT HAVE BACKGROUND ARE DRAWN.
///   </para>
/// </summary>

internal class TransparentTextBox : System.Windows.Forms.TextBox
{
    //---------------------------------------------------------------------------
    // Constructors and destructor.
    //---------------------------------------------------------------------------
#region Constructors and destructor
  /// <summary>
  /// TransparentTextBox
  /// </summary>
  public TransparentTextBox()
    {
    }
  #endregion

    //---------------------------------------------------------------------------
    // Class status control.
    //---------------------------------------------------------------------------
#region Class status control

  protected override void OnPaintBackground(PaintEventArgs pevent)
  {
    // Do nothing
    ;
  }
  #endregion


    //---------------------------------------------------------------------------
    // Image user functions.
    //---------------------------------------------------------------------------
#region Image user functions
  #endregion

    //---------------------------------------------------------------------------
    // Private helper functions.
    //---------------------------------------------------------------------------
#region Private helper functions
  #endregion

}
}
