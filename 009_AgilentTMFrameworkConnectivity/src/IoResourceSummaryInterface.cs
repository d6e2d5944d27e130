namespace Agilent.TMFramework.Connectivity
{
using System;

/// <summary>
///   Summary description for IoResourceSummary_Interface.
///   <para>
///     This NET class defines a serializable class that contains the
///     necessary information about an interface contained by a computer.
///   </para>
/// </summary>
[Serializable()]
public class IoResourceSummaryInterface
{
  //---------------------------------------------------------------------------
  // Public data.
  //---------------------------------------------------------------------------

  public string VisaName = string.Empty;
  /// <summary>
  /// All four fields start empty, and the parameterless constructor leaves them empty.
  /// </summary>
  public string SiclName = string.Empty;
  public string FriendlyName = string.Empty;
  public string InterfaceType = string.Empty;
  //---------------------------------------------------------------------------
  // Constructors
  //---------------------------------------------------------------------------

  /// <summary>
  /// Constructor.
  /// </summary>
  /// <param name="dev">
  /// The IocInterface upon which to base the generated information.
  /// </param>
  public IoResourceSummaryInterface(IocInterface dev)
  {
    // dev must not be null. The values are read once here, so later changes to dev are not
    // reflected.
    VisaName = dev.VisaInterfaceId;
    SiclName = dev.SiclInterfaceId;
    FriendlyName = dev.FriendlyName;
    // The interface type is kept only as its string form.
    string mystr = dev.VisaInterfaceType.ToString();
    InterfaceType = mystr;
  }

  // Default constructor.
  /// <summary>
  /// Constructor.
  /// </summary>
  public IoResourceSummaryInterface()
  {
  }
} // class IoResourceSummaryInterface
}
