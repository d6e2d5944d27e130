namespace Agilent.TMFramework.Connectivity
{
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
///   Summary description for IocSystem.
///   <para>
///     This NET class defines the information necessary to connect with
///     a system.
///   </para>
/// </summary>

public class IocSystem : IocElement
{
  //---------------------------------------------------------------------------
  // Private local data
  //---------------------------------------------------------------------------

  /// <summary>
  /// SystemName
  /// </summary>
  private string m_systemName = string.Empty;


  //---------------------------------------------------------------------------
  // Public property definitions
  //---------------------------------------------------------------------------

#region Class property definitions
  /// <summary>
  /// FriendlyName
  /// </summary>
  public override string FriendlyName
  {
    get
    {
      return this.SystemName;
    }
    set
    {
      // Setting FriendlyName goes through SystemName, so it also changes the hash key.
      this.SystemName = value;
    }
  }

  /// <summary>
  /// DisplayName
  /// </summary>
  public override string DisplayName
  {
    get
    {
      string returnStr = FormatDisplayName(m_systemName, null);
      return returnStr;
    }
  }

  /// <summary>
  /// DisplayState
  /// </summary>
  public override IocElementDisplayState DisplayState
  {
    get
    {
      // A system always reports the Default state, whatever its contents.
      return IocElementDisplayState.Default;
    }
  }

  /// <summary>
  /// SystemName
  /// </summary>
  public string SystemName
  {
    get
    {
      return m_systemName;
    }
    set
    {
      m_systemName = value;
      m_explicitName = value;	// This is explicit, i.e. agtm.ini <name>
      // Name, explicit name and hash key all take the same value here.
      base.HashKey = value;
    }
  }

  #endregion

  //---------------------------------------------------------------------------
  // Constructors
  //---------------------------------------------------------------------------

  #region Constructors
  /// <summary>
  /// default constructor
  /// </summary>
  public IocSystem()
  {
    SystemName = System.Windows.Forms.SystemInformation.ComputerName;
    // Replaces the key the setter just stored with an upper-case one. For example, a computer
    // named "Lab-Pc" gets the key "LAB-PC". Any later SystemName or FriendlyName assignment stores
    // the name unchanged again, so the key becomes "Lab-Pc".
    HashKey = SystemName.ToUpperInvariant();
  }
  #endregion

  //---------------------------------------------------------------------------
  // Other IocElement members
  //---------------------------------------------------------------------------
  #region IocElement.
  /// <summary>
  /// Test for element identity.
  /// </summary>
  public override bool IsIdentical(IocElement element)
  {
    bool baseEqual = base.IsIdentical(element);

    bool derivedEqual = false;

    if (element is IocSystem)
    {
      IocSystem sysElement = (IocSystem) element;
      // The name comparison is ordinal and case-sensitive, and a non-IocSystem element always
      // gives false.
      derivedEqual = m_systemName == sysElement.m_systemName;
    }

    if (baseEqual)
    {
      // Return whether the derived items are equal.
      return derivedEqual;
    }
    else
    {
      // base members are not equal, so other members don't matter.
      return false;
    }
  }

  /// <summary>
  /// Test for element equivalence.
  /// </summary>
  public override bool IsEquivalent(IocElement element)
  {
    // Test the base class items
    if (!(element is IocSystem))
    {
      return false; // If base class items are different, 
      // don't bother with other stuff
    }

    // Only the type and SystemName decide equivalence, with a case-sensitive comparison. No
    // base-class state is compared.
    if (SystemName != ((IocSystem) element).SystemName)
    {
      return false;
    }

    // The elements are equivalent
    return true;
  }


  /// <summary>
  /// Return equivalent element.
  /// This method creates a deep copy of the element with
  /// the .NET-specific call-back data.
  /// </summary>
  /// <returns>
  /// Copy of the element.
  /// </returns>
  public override IocElement MakeCopy()
  {
    // The constructor first fills in the local computer name. CopyData then writes m_systemName
    // directly, so the SystemName setter does not run for the copy.
    IocSystem elementCopy = new IocSystem();
    // Copy the data in the base classes
    CopyData(elementCopy);
    return elementCopy;
  }

  public override void MergeElement(IocElement element)
    {
    // Merge the stuff in the base class
        base.MergeElement(element);
    // Merge my derived class stuff
        if (element is IocSystem)
        {
        IocSystem systemElement = (IocSystem) element;
  
        // An existing name always wins, and only an empty one is filled in. The field is written
        // directly, so the hash key is left as it was.
        if (m_systemName == string.Empty)
        {
            m_systemName = systemElement.m_systemName;
        }
        }
    }

  public override IocElementPropertiesView   CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
  {
    IocSystemPropertiesView view =
      new IocSystemPropertiesView(this, model, services);
    // Returned hidden, so the caller decides when to show it.
    view.Hide();
    return(view);
  }


  public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
  {
    IocSystemPropertiesDialog dialog =
      new IocSystemPropertiesDialog(this, model, services);
    dialog.Hide();
    // Filled in before it is returned, so the caller gets a populated dialog.
    dialog.UpdatePropertiesDialog();
    return(dialog);
  }


  /// <summary>
  /// GetIcon
  /// </summary>
  public override Icon GetIcon(IocElementDisplayState State)
  {
    Icon result = null;
    switch (State)
      {
      case IocElementDisplayState.Disabled:
        break;
      case IocElementDisplayState.ParentDisabled:
        break;
      case IocElementDisplayState.Failed:
        break;
      case IocElementDisplayState.Warning:
        break;
      case IocElementDisplayState.Verified:
        break;
      case IocElementDisplayState.New:
        break;
      case IocElementDisplayState.Unknown:
        break;
      default:
        break;
      }

    // Every display state ends up with this same icon, because no case in the switch sets the
    // result.
    result = (Icon)ResMgr.GetObject("Icon_System_Default");
    return result;
  }


  /// <summary>
  /// DumpString
  /// </summary>
  public override string DumpString()
  {
    string returnStr = base.DumpString();
    returnStr += "\nIocSystem:\n";
    returnStr += "   No additional state\n";
    
    return returnStr;
  }

  #endregion
  //---------------------------------------------------------------------------
  // Copying the element
  //---------------------------------------------------------------------------

  #region Copying the element.
  protected void CopyData(IocSystem element)
  {
    // Copy the stuff in the base class
    base.CopyData(element);
    // Copy this class's data here
    element.m_systemName = m_systemName;
  }
  #endregion

}
}
