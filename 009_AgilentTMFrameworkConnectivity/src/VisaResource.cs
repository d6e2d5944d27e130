using System;
using System.Text;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace Agilent.TMFramework.Connectivity
{ // begin namespace Agilent.TMFramework.Connectivity
  /// <summary>
  /// This class represents a parsed VISA resource descriptor and is comparable for use in a sorted list.
  /// </summary>
  public class VisaResource : IComparable
  { // begin class VisaResource
    /// <summary>
    /// This enum represents the VISA Resource Classes.
    /// </summary>
    public enum ResourceClassEnum : int
    { // begin enum ResourceClassEnum
      /// <summary>
      /// Instrument Resource Class
      /// </summary>
      Instr = 0,
      /// <summary>
      /// Memory Access Resource Class
      /// </summary>
      Memacc = 1,
      /// <summary>
      /// Interface Resource Class
      /// </summary>
      Intfc = 2,
      /// <summary>
      /// Backplane Resource Class
      /// </summary>
      Backplane = 3,
      /// <summary>
      /// Socket Resource Class
      /// </summary>
      Socket = 4,
      /// <summary>
      /// Servant Resource Class
      /// </summary>
      Servant = 5
    } // end enum ResourceClassEnum

    /// <summary>
    /// The manufacturer ID given to resources by the VISA Configuration Manager.
    /// </summary>
    public static int AgManufacturerId = 4095;

    /* ----- MEMBERS ----- */
    private string _canonicalResourceDescriptor = string.Empty;
    private string _originalResourceDescriptor = string.Empty;
    private string _interfaceName = string.Empty;
    private int _interfaceNumber = -1;
    private string _interfaceType = string.Empty;
    private ResourceClassEnum _resourceClass;
    private string[] _parameter = new string[0];
    private int _manufacturerId = 0;
    private bool _exported = false;
    private bool _onComputerStandardInterface = false;
    private int _expectedMainBoardNumber = -1;
    private string _idnString = string.Empty;
    private IPAddressEX _ipAddressEx = null;
    private string _matchString = null;

    private string[] _aliasArray = new string[] { };

    /* ----- PROTECTED ----- */
    protected VisaResource()
    { // begin VisaResource ...
    } // end VisaResource

    /* ----- PUBLIC ----- */

    /// <summary>
    /// copy constructor
    /// </summary>
    public VisaResource (VisaResource r)
    { // begin VisaResource ..
      _canonicalResourceDescriptor = r._canonicalResourceDescriptor;
      _originalResourceDescriptor = r._originalResourceDescriptor;
      _interfaceName = r._interfaceName;
      _interfaceNumber = r._interfaceNumber;
      _interfaceType = r._interfaceType;
      _resourceClass = r._resourceClass;
      // Array fields are shared with the source, not copied, so changing an element through one
      // object shows in the other.
      _parameter = r._parameter;
      _manufacturerId = r._manufacturerId;
      _exported = r._exported;
      // Copied through the property rather than the field. The getter only returns the field, so
      // the result is the same.
      _onComputerStandardInterface = r.OnComputerStandardInterface;
      _expectedMainBoardNumber = r._expectedMainBoardNumber;
      _idnString = r._idnString;
      _ipAddressEx = r._ipAddressEx;
      _matchString = r._matchString;
      _aliasArray = r._aliasArray;
   } // end VisaResource

    /// <summary>
    /// Parses the provided string and returns a VisaResource object.
    /// If the string cannot be parsed a null is returned.
    /// </summary>
    /// <param name="name">The raw VISA Resource Descriptor in string format.</param>
    public static VisaResource Parse(string name)
    { // begin Parse ...
      return Parse(name, 0, false, false, -1, new string[] { }, null, string.Empty);
    } // end Parse

    /// <summary>
    /// Parses the provided string and returns a VisaResource object.
    /// If the string cannot be parsed a null is returned.
    /// </summary>
    /// <param name="manfId">The resource manufacturer id.</param>
    /// <param name="name">The raw VISA Resource Descriptor in string format</param>
    public static VisaResource Parse(string name, int manfId)
    { // begin Parse ...
      return Parse(name, manfId, false, false, -1, new string[] { }, null, string.Empty);
    } // end Parse

    /// <summary>
    /// Parses the provided string and returns a VisaResource object.
    /// If the string cannot be parsed a null is returned.
    /// </summary>
    /// <param name="manfId">The resource manufacturer id.</param>
    /// <param name="exported">The export flag that indicates whether (true) or not (false)
    /// the resource is programmatically located ('exported') by VISA.</param>
    /// <param name="standardIntfc">The flag that indicates whether (true) or not (false)
    /// the resource is on the computer on a standard interface ('not programmatically exported').</param>
    /// <param name="mainBoardNumber">If 'standardIntfc' is true and the resource is on the computer on a
    /// standard interface ('not programmatically exported'), then this value should represent
    /// the main board number for the associated interface ('MxxN::INSTR', where 'xx' is interface type, and 'N' is main board number).
    /// If this value is not 'standardIntfc' is false or this information is unknown, then it should be set to -1.</param>
    /// <param name="name">The raw VISA Resource Descriptor in string format</param>
    public static VisaResource Parse(string name, int manfId, bool exported, bool standardIntfc, int mainBoardNumber)
    { // begin Parse ...
      return Parse(name, manfId, exported, standardIntfc, mainBoardNumber, new string[] { }, null, string.Empty);
    } // end Parse

    /// <summary>
    /// Parses the provided string and returns a VisaResource object.
    /// If the string cannot be parsed a null is returned.
    /// </summary>
    /// <param name="manfId">The resource manufacturer id.</param>
    /// <param name="exported">The export flag that indicates whether (true) or not (false)
    /// the resource is programmatically located ('exported') by VISA.</param>
    /// <param name="standardIntfc">The flag that indicates whether (true) or not (false)
    /// the resource is on the computer on a standard interface ('not programmatically exported').</param>
    /// <param name="mainBoardNumber">If 'standardIntfc' is true and the resource is on the computer on a
    /// standard interface ('not programmatically exported'), then this value should represent
    /// the main board number for the associated interface ('MxxN::INSTR', where 'xx' is interface type, and 'N' is main board number).
    /// If this value is not 'standardIntfc' is false or this information is unknown, then it should be set to -1.</param>
    /// <param name="name">The raw VISA Resource Descriptor in string format</param>
    /// <param name="aliasArray">Array of string containing the alias names for this resource.</param>
    public static VisaResource Parse(string name, int manfId, bool exported, bool standardIntfc, int mainBoardNumber, string[] aliasArray, IPAddressEX ipAddressEx, string idnString)
    { // begin Parse ...
      // Extra attributes are set only after a successful parse, so a failed parse never returns a
      // half-filled object.
      VisaResource v = new VisaResource();
      bool isSuccess = v.ParseResourceDescriptor(name);
      if (isSuccess)
      {
        v.ManufacturerId = manfId;
        v.Exported = exported;
        v.OnComputerStandardInterface = standardIntfc;
        v.ExpectedMainBoardNumber = mainBoardNumber;
        v.AliasArray = aliasArray;
        v.IpAddressEx = ipAddressEx;
        v.IdnString = idnString;
      }
      else
      {
        v = null;
      }
      return v;
    } // end Parse

    /// <summary>
    /// Parses a resource descriptor
    /// </summary>
    /// <param name="name">The name of the resource.</param>
    protected bool ParseResourceDescriptor(string name)
    { // begin ParseResourceDescriptor ...
      // Stored before any checks, so the raw input is kept even when parsing fails. A null name
      // throws here instead of returning null.
      this._originalResourceDescriptor = name;

      // Quick Exits..
      if (name.IndexOf(":::") >= 0)
        return false;
      // A leading or trailing "::" means an empty component, and the descriptor is rejected.
      if (name.EndsWith("::") == true || name.StartsWith("::") == true)
        return false;

      /* Extract the upper-cased resource class names into a string array. */
      string[] resourceClassTypeNames = Enum.GetNames(typeof(ResourceClassEnum));
      for (int i = 0; i < resourceClassTypeNames.Length; i++)
        resourceClassTypeNames[i] = resourceClassTypeNames[i].ToUpper();

      /*  Parse the resource name into its components. */
      name = name.Trim();
      StringCollection resourceNameComponents = new StringCollection();
      string workName = name;
      for (;;)
      {
        // A "::" that falls inside a bracket pair is not a separator, so a bracketed address such
        // as an IPv6 literal stays in one component. Only the first '[' and first ']' are looked
        // at on each pass.
        int posColonColon = workName.IndexOf("::");
        int posBracketStart = workName.IndexOf("[");
        int posBracketEnd = -1;
        if (posBracketStart >= 0)
          posBracketEnd = workName.IndexOf("]");
        // A '[' with no closing ']' is treated as plain text, so splitting goes on at the next
        // "::".
        if (posBracketEnd < 0)
          posBracketStart = -1;
        if (posColonColon < 0)
        {
          break;
        }
        else if (posBracketStart < 0 || posColonColon < posBracketStart || posColonColon > posBracketEnd)
        {
          resourceNameComponents.Add(workName.Substring(0, posColonColon));
          workName = workName.Substring(posColonColon + 2);
        }
        else
        {
          // The separator inside the brackets is skipped and the split happens at the first "::"
          // after the closing bracket. If none follows, the rest becomes the last component.
          posColonColon = workName.IndexOf("::", posBracketEnd);
          if (posColonColon >= 0)
          {
            resourceNameComponents.Add(workName.Substring(0, posColonColon));
            workName = workName.Substring(posColonColon + 2);
          }
          else
          {
            break;
          }
        }
      }
      // Whatever is left after the last separator is always added, so the list never ends up
      // empty. With no "::" at all, the whole trimmed name is the only component.
      resourceNameComponents.Add(workName);

      // The first name component provides info about the interface type and interface number.
      char[] digits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
      string firstComponent = resourceNameComponents[0].ToUpper();
      _interfaceType = string.Empty;
      string numberText = string.Empty;
      if (firstComponent.IndexOfAny(digits) >= 0)
      {
        // The interface type is the text before the first digit and the number is everything from
        // that digit on. "GPIB2" gives type "GPIB" and number text "2"; "GPIB-VXI0" gives
        // "GPIB-VXI" and "0".
        _interfaceType = firstComponent.Substring(0, firstComponent.IndexOfAny(digits));
        numberText = firstComponent.Substring(firstComponent.IndexOfAny(digits));
      }
      else
      {
        _interfaceType = firstComponent;
        // A board with no number is numbered 0, and the first component is rewritten so the
        // canonical form carries the number ("ASRL" becomes "ASRL0").
        numberText = "0";
        resourceNameComponents.RemoveAt(0);
        resourceNameComponents.Insert(0, _interfaceType + numberText);
      }
      _interfaceName = resourceNameComponents[0].ToUpper();
      // Number text that is not a plain integer (such as "1A") leaves _interfaceNumber at -1
      // rather than failing the parse.
      try { _interfaceNumber = Convert.ToInt32(numberText); }
      catch { } // eat it

      // The last name component represents the Resource Class and thus is required
      bool found = false;
      foreach (string s in resourceClassTypeNames)
      {
        if (s.ToUpper() == resourceNameComponents[resourceNameComponents.Count - 1].ToUpper())
        {
          found = true;
          break;
        }
      }
      if (found == false)
      {
        // A missing class defaults to INSTR. Because it is appended, the old last component stays
        // in place and becomes a parameter.
        resourceNameComponents.Add("INSTR");
      }
      // The enum parse is case-insensitive, so "instr" and "INSTR" give the same class, and the
      // name always matches because of the check above.
      _resourceClass = (ResourceClassEnum)Enum.Parse(typeof(ResourceClassEnum), resourceNameComponents[resourceNameComponents.Count - 1], true);

      // Remaining components are parameters
      List<string> tempParamAL = new List<string>();
      // Parameters are every component between the first (the interface) and the last (the class).
      // With only the interface and class there are none.
      for (int i = 1; i < resourceNameComponents.Count - 1; i++)
        tempParamAL.Add(resourceNameComponents[i]);


      // Potentially add parameters 
      int index_clean;
      int ival2;
      string s2_clean;
      switch (_resourceClass)
      { // begin switch
        case ResourceClassEnum.Instr:
          switch (_interfaceType)      
          { // begin switch
            case "TCPIP":
              // A TCPIP INSTR with only a host gets the default device name, so "TCPIP0::host" and
              // "TCPIP0::host::inst0::INSTR" have the same canonical form.
              if (tempParamAL.Count < 2) tempParamAL.Add("inst0");
              break;

            case "GPIB":
              // no changes
              break;

            case "USB":
              // Clean up the parameters to be in a standard form...
              if (tempParamAL.Count >= 2)
              {
                /* USB Resource {1 or 2} */
                for (index_clean = 0; index_clean < 2; index_clean++)
                {
                  // The first two USB parameters are normalised to four upper-case hex digits.
                  // "2391" becomes 0x0977 and "0x0957" stays 0x0957. Text that does not parse
                  // becomes 0x0000.
                  s2_clean = tempParamAL[index_clean].ToLower();
                  tempParamAL[index_clean] = s2_clean;
                  ival2 = 0;
                  if (s2_clean.StartsWith("0x") == false)
                  {
                    try { ival2 = int.Parse(s2_clean); }
                    catch { }
                  }
                  else
                  {
                    try { ival2 = Convert.ToInt32(s2_clean, 16); }
                    catch (Exception) { }
                  }
                  tempParamAL[index_clean] = string.Format("0x{0:X4}", ival2);
                }
              }

              // USB Resource {3}
              if (tempParamAL.Count < 4) tempParamAL.Add("0");

              break;

            case "RSIB":
              break;

            case "VXI":
            case "GPIB-VXI":
              break;

            case "ASRL":
              break;
          } // end switch
          break;

        case ResourceClassEnum.Servant:
          switch (_interfaceType)
          { // begin switch
            case "TCPIP":
              // A TCPIP SERVANT with no parameters gets the default device name.
              if (tempParamAL.Count < 1) tempParamAL.Add("inst0");
              break;
          } // end switch
          break;
      } // end switch

      // Convert the param list to an array
      _parameter = tempParamAL.ToArray();

      // Create the canonical resource descriptor
      StringBuilder sb = new StringBuilder(1024);
      // The canonical form is interface name, then each parameter, then the upper-case class,
      // joined by "::". "tcpip0::host::INSTR" becomes "TCPIP0::host::inst0::INSTR". Parameters
      // other than USB IDs keep their case.
      sb.Append(_interfaceName);
      for (int i = 0; i < _parameter.Length; i++)
      {
        sb.Append("::");
        sb.Append(_parameter[i]);
      }
      sb.Append("::");
      sb.Append(_resourceClass.ToString().ToUpper());
      _canonicalResourceDescriptor = sb.ToString();

      return true;
    } // end ParseResourceDescriptor

    /// <summary>
    /// The parsed VISA Resource Descriptor.
    /// </summary>
    public string CanonicalResourceDescriptor { get { return _canonicalResourceDescriptor; } }

    /// <summary>
    /// The original VISA Resource Descriptor.
    /// </summary>
    public string OriginalResourceDescriptor { get { return _originalResourceDescriptor; } }

    /// <summary>
    /// The name of the interface driver.
    /// </summary>
    public string InterfaceName { get { return _interfaceName; } }

    /// <summary>
    /// The number for the interface driver.
    /// </summary>
    public int InterfaceNumber { get { return _interfaceNumber; } }

    /// <summary>
    /// The type for the interface driver.
    /// </summary>
    public string InterfaceType { get { return _interfaceType; } }

    /// <summary>
    /// The array of parameters.
    /// </summary>
    public string[] ParameterArray { get { return _parameter; } }

    /// <summary>
    /// The number of parameters.
    /// </summary>
    public int ParameterCount { get { return _parameter.Length; } }

    /// <summary>
    /// The resource class.
    /// </summary>
    public ResourceClassEnum ResourceClass { get { return _resourceClass; } }

    /// <summary>
    /// The resource manufacturer is Agilent or not.
    /// </summary>
    public bool ManufacturerIsAgilent { get { return _manufacturerId == AgManufacturerId; } }

    /// <summary>
    /// Get/set the resource manufacturer ID.
    /// </summary>
    public int ManufacturerId { get { return _manufacturerId; } set { _manufacturerId = value; } }

    /// <summary>
    /// Get/set the main board number that the resource is expected to be on.
    /// </summary>
    public int ExpectedMainBoardNumber { get { return _expectedMainBoardNumber; } set { _expectedMainBoardNumber = value; } }

    /// <summary>
    /// Get/set a bool indicating whether (true) or not (false) the resource is located
    /// on a computer standard interface.
    /// </summary>
    public bool OnComputerStandardInterface { get { return _onComputerStandardInterface; } set { _onComputerStandardInterface = value; } }

    /// <summary>
    /// Get/set the flag that indicates whether (true) or not (false)
    /// the resource is programmatically located ('exported') by VISA.
    /// </summary>
    public bool Exported { get { return _exported; } set { _exported = value; } }

    public string IdnString { get { return _idnString; } set { _idnString = value; } }

    public IPAddressEX IpAddressEx { get { return _ipAddressEx; } set { _ipAddressEx = value; } }

    public string MatchString 
    { 
      get
      {
        if (_matchString == null)
        {
          // Worked out on first use and cached. If IpAddressEx is set afterwards, a cached value
          // is not recomputed.
          _matchString = this.ToString().ToLower();
          if (this.InterfaceName == "TCPIP0")
          {
            if (this.IpAddressEx == null)
            {
              // A TCPIP0 host name is replaced by its IP address string, so a name and an address
              // for the same host match. If the host does not give a valid IP address, the plain
              // lower-case canonical form is kept.
              this.IpAddressEx = IPAddressEX.ParseIPAddressOrHostname(this.Parameter(0));
              if (this.IpAddressEx.IsValidIpAddress == false)
                this.IpAddressEx = null;
            }

            if (this.IpAddressEx != null)
            {
              StringBuilder sb = new StringBuilder(1024);
              sb.Append(string.Format("{0}::{1}", this.InterfaceName, this.IpAddressEx.IpAddressString));
              for (int i = 1; i < this.ParameterCount; i++)
                sb.Append(string.Format("::{0}", this.Parameter(i)));
              // Together with the lower-casing, this makes the comparison ignore case.
              sb.Append(string.Format("::{0}", this.ResourceClass.ToString()));
              _matchString = sb.ToString().ToLower();
            }
          }
        }
        return _matchString;
      }
      set
      {
        _matchString = value;
      }
    }

    /// <summary>
    /// Get/set the array of strings containing the resource alias names.
    /// </summary>
    public string[] AliasArray { get { return _aliasArray; } set { _aliasArray = value; } }

    /// <summary>
    /// Returns the Canonical Resource Descriptor.
    /// </summary>
    /// <returns>The Canonical Resource Descriptor</returns>
    public override string ToString()
    { // begin ToString ...
      return this._canonicalResourceDescriptor;
    } // end ToString

    /// <summary>
    /// Override standard comparison
    /// </summary>
    public int CompareTo(object obj)
    { // begin CompareTo ..
      VisaResource v = obj as VisaResource;
      int returnValue = 0;
      if (v != null)
      {
        // Ordered by interface type, then by interface number, then by canonical descriptor, all
        // ignoring case, so the type comes before the number: GPIB10 sorts after GPIB2.
        returnValue = string.Compare(this.InterfaceType.ToLower(), v.InterfaceType.ToLower());
        if (returnValue == 0)
        {
          if (this.InterfaceNumber < v.InterfaceNumber)
            returnValue = -1;
          else if (this.InterfaceNumber > v.InterfaceNumber)
            returnValue = 1;
        }
        if (returnValue == 0)
        {
          returnValue = string.Compare(this.ToString().ToLower(), v.ToString().ToLower());
        }
        return returnValue;
      }
      else
      {
        // Comparing with null or with another type throws, so IsEqualTo(null) throws as well.
        throw new ArgumentException("object is not a VisaResource");
      }
    } // end CompareTo

    /// <summary>
    /// Returns whether (true) or not (false) the resource compares equal to this one.
    /// </summary>
    public bool IsEqualTo(VisaResource resource)
    { // begin IsEqualTo ...
      int comp = this.CompareTo(resource);
      return (comp == 0);
    } // end IsEqualTo

    public string Parameter(int index)
    {
      string s = string.Empty;
      // An index outside the range gives an empty string instead of throwing. Predicted USB and
      // GPIB descriptors rely on this.
      if (index >= 0 && index < _parameter.Length)
        s = _parameter[index];
      return s;
    }

    public bool ResourceNameMatch(VisaResource resource)
    {
      bool returnValue = false;

      if (resource != null)
      {
        returnValue = resource.MatchString == this.MatchString;
      }

      return returnValue;
    }

    public static VisaResource ConstructPredictedResource(VisaResource inRsrc)
    {
      VisaResource predResource = null;
      // An exported resource keeps its canonical name but is given the manufacturer ID from
      // AgManufacturerId.
      if (inRsrc.Exported == true)
      {
        predResource = VisaResource.Parse(inRsrc.ToString(), VisaResource.AgManufacturerId);
      }
      else
      {
        if (inRsrc.OnComputerStandardInterface == true)
        {
          switch (inRsrc.InterfaceType)
          {
            case "TCPIP":
              predResource = VisaResource.Parse(inRsrc.ToString());
              break;

            case "GPIB":
              predResource = VisaResource.Parse(inRsrc.ToString());
              break;

            case "ASRL":
              int intfcNumA = inRsrc.ExpectedMainBoardNumber;
              if (intfcNumA >= 0)
              {
                // A serial resource is predicted as just its board and class, for example
                // "ASRL3::INSTR". Without a known board number the prediction is null.
                string predDescA = string.Format("{0}{1}::{2}", inRsrc.InterfaceType, intfcNumA, inRsrc.ResourceClass);
                predResource = VisaResource.Parse(predDescA);
              }
              break;

            case "USB":
              int intfcNumU = inRsrc.ExpectedMainBoardNumber;
              if (intfcNumU >= 0)
              {
                // Rebuilds the USB address on the expected board and keeps the four ID parameters.
                string predDescU = string.Format("{0}{1}::{2}::{3}::{4}::{5}::{6}",
                  inRsrc.InterfaceType,
                  intfcNumU,
                  inRsrc.Parameter(0),
                  inRsrc.Parameter(1),
                  inRsrc.Parameter(2),
                  inRsrc.Parameter(3),
                  inRsrc.ResourceClass);
                predResource = VisaResource.Parse(predDescU);
              }
              else
              {
                predResource = VisaResource.Parse(inRsrc.ToString());
              }
              break;

            default:
              predResource = VisaResource.Parse(inRsrc.ToString());
              break;
          }
        }
        else
        {
          switch (inRsrc.InterfaceType)
          {
            // No prediction is made, so null is returned for TCPIP, for USB, and for any other
            // type on a non-standard interface.
            case "TCPIP":
              // Default resource name is already in the right form.
              break;

            case "GPIB":
              int intfcNumG = inRsrc.ExpectedMainBoardNumber;
              if (intfcNumG >= 0)
              {
                string predDescG = string.Empty;
                // The template depends on the parameter count so that no empty "::" part is
                // produced, which Parse would reject. Only the first two parameters are kept.
                if (inRsrc.ParameterCount == 0)
                  predDescG = string.Format("{0}{1}::{2}", inRsrc.InterfaceType, intfcNumG, inRsrc.ResourceClass);
                else if (inRsrc.ParameterCount == 1)
                  predDescG = string.Format("{0}{1}::{2}::{3}", inRsrc.InterfaceType, intfcNumG, inRsrc.Parameter(0), inRsrc.ResourceClass);
                else
                  predDescG = string.Format("{0}{1}::{2}::{3}::{4}", inRsrc.InterfaceType, intfcNumG, inRsrc.Parameter(0), inRsrc.Parameter(1), inRsrc.ResourceClass);
                predResource = VisaResource.Parse(predDescG);
              }
              break;

            case "USB":
              // Default resource name is already in the right form.
              break;
          }
        }
      }
      return predResource;
    }
  } // end class VisaResource
} // end namespace Agilent.TMFramework.Connectivity
