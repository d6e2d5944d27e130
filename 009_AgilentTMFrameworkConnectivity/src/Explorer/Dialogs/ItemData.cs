using System;
using System.ComponentModel;


namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
  /// <summary>
  /// Stores IP address, MAC address and HostName info for an instrument connected to LAN.
  /// </summary>
  /// <remarks>
  /// This class supports two-way DataBinding, so you can create an instance of this class,
  /// put it into a DataGridView, and set the properties using the GUI.
  /// </remarks>
  public sealed class ItemData : INotifyPropertyChanged
  {
    /// <summary>
    /// Setting CopyPublicProperties from HostInfo will copy
    /// all updated info from the host class.
    /// </summary>
    /// <remarks>
    /// The additional information stored in this class is primarily for display purposes.
    /// </remarks>
    public IPAddressEX HostInfo
    {
      // The setter below copies only the fields that the new value reports as valid. A null value
      // throws when it is copied, so callers that may hold null must check it first, as the public
      // constructor does.
      get { return this._hostInfo; }
      set
      {
        this._hostInfo = value;
        this.CopyPublicProperties(this._hostInfo);
      }
    }

    /// <summary>
    /// Store instrument data scraped from a web page, XML, or .NET appliance.
    /// </summary>
    /// <remarks>
    /// More than one web page will be supported.  Each scraping class must return a
    /// data dictionary, which will be connected into this property.  The contents of 
    /// the data dictionary are defined by a vocabulary enumeration of properties relevant 
    /// to the instrument being scraped.
    /// </remarks>
    public Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary InstrData
    {
        get { return _instrData; }
        set { _instrData = value; }
    }

    /// <summary>
    /// Item is selected by the user for some purpose.
    /// </summary>
    /// <remarks>
    /// Permit to be set and reset by the user
    /// when this is part of a DataGridView, this will be a checkbox.
    /// </remarks>
    public bool Selected
    {
      get
      {
        // An item already configured in the IO Library always reads as selected, whatever was
        // stored. Changing IsAceConfigured raises no PropertyChanged, so a bound checkbox
        // refreshes only when something else raises an event.
        if (this._isAceConfigured) return true;
        return this._selected;
      }
      set
      {
        this.setPropertyValue<bool>(ref this._selected, value, "Selected");
      }
    }

    /// <summary>
    /// The instrument in question is an LXI instrument.
    /// </summary>
    public bool IsLxi
    {
      get 
      {
        return this._isLxi;
      }
      set
      {
        this.setPropertyValue<bool>(ref this._isLxi, value, "IsLxi");
      }
    }

    /// <summary>
    /// LXI Device Class.
    /// </summary>
    public string LxiClass
    {
      get
      {
        return this._lxiClass;
      }
      set
      {
        this.setPropertyValue<string>(ref this._lxiClass, value, "LxiClass");
      }
    }

    /// <summary>
    /// IP address of the instrument.
    /// </summary>
    public string Ip
    {
      get 
      {
        return this._ip;
      }
      set
      {
        this.setPropertyValue<string>(ref this._ip, value, "Ip");
      }
    }

    /// <summary>
    /// MAC address of the instrument.
    /// </summary>
    public string Mac
    {
      get 
      {
        return this._mac;
      }
      set
      {
        this.setPropertyValue<string>(ref this._mac, value, "Mac");
      }
    }

    /// <summary>
    /// Hostname of the instrument.
    /// </summary>
    /// <remarks>
    /// If the hostname is set by the user, it will be copied into the IPAddressEX's hostname
    /// field on the assumption that the IPAddressEX is LAN IO, not VISA.
    /// </remarks>
    public string HostName
    {
      get 
      {
        return this._hostName;
      }
      set
      {
        // The host info is updated even when the value is unchanged and no event follows. This
        // keeps IPAddressEX.Hostname matching what the user typed.
        if (this._hostInfo != null)
        {
          this._hostInfo.Hostname = value;
        }
        this.setPropertyValue<string>(ref this._hostName, value, "HostName");
      }
    }

    /// <summary>
    /// Indicates three-line address block.
    /// </summary>
    /// <remarks>
    /// This is easier to display than three separate fields.
    /// </remarks>
    public string AddressBlock
    {
      get 
      {
        // There is no change event for AddressBlock itself. It changes whenever Ip, Mac or
        // HostName changes, so bindings must refresh on those events.
        return string.Format("{0}\n{1}\n{2}", this.Ip, this.Mac, this.HostName);
      }
    }

    public string Description
    {
      get
      {
        return this._description;
      }
      set
      {
        this.setPropertyValue<string>(ref this._description, value, "Description");
      }
    }

    public bool ShowLink
    {
      get
      {
        return this._showLink;
      }
      set
      {
        this.setPropertyValue<bool>(ref this._showLink, value, "ShowLink");
      }
    }

    /// <summary>
    /// Is the instrument excluded from the list because MAC address does not match assumed OUI.
    /// </summary>
    public bool Excluded
    {
      // Excluded, IsAceConfigured and IsBonjourDiscovered are plain fields that raise no
      // PropertyChanged.
      get { return this._excluded; }
      set { this._excluded = value; }
    }

    /// <summary>
    /// The instrument has already been added to the IO Library, and IO Library will not allow creation of an identical interface.
    /// </summary>
    public bool IsAceConfigured
    {
        get { return _isAceConfigured; }
        set { _isAceConfigured = value; }
    }

    /// <summary>
    /// Is a BonjourDiscoveredInstrument, items that are passed through Bonjour get special treatment
    /// because their host information is reliable.
    /// </summary>
    public bool IsBonjourDiscovered
    {
        get { return _isBonjour; }
        set { _isBonjour = value; }
    }

    #region private fields

    /// <summary>
    /// Default constructor.
    /// </summary>
    private ItemData()
    {
      this.InitializeFields();
      this._instrData = new Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary();
    }

    /// <summary>
    /// Copies the public properties from the IPAddressEx into this ItemData object.
    /// </summary>
    /// <param name="hostInfo"></param>
    private void CopyPublicProperties(IPAddressEX hostInfo)
    {
      // Fields the host reports as invalid keep their current display value. Each copy goes
      // through the property setter, so it raises PropertyChanged, and setting HostName also
      // writes the same name back into the host info.
      if (hostInfo.IsValidHostname)
      {
        this.HostName = hostInfo.Hostname;
      }
      if (hostInfo.IsValidIpAddress)
      {
        this.Ip = hostInfo.IpAddressString;
      }
      if (hostInfo.IsValidMacAddress)
      {
        this.Mac = hostInfo.MacAddressString;
      }
    }

    #region INotifyPropertyChanged members

    /// <summary>
    /// Event which is notified when property is changed.
    /// </summary>
    /// <remarks>
    /// For use with DataBinding.  DataBinding uses the convention that if
    /// a property named "PropertyName" changes, DataBinding will be notified
    /// through an event, NotifyPropertyChanged("PropertyName").
    /// </remarks>
    public event PropertyChangedEventHandler PropertyChanged;
   
    /// <summary>
    /// Sends event notification to the DataBinding that a property has changed.
    /// </summary>
    /// <param name="info">The name of the property which has changed.</param>
    /// <remarks>
    /// This function triggers an event which notifies a DataBinder (as a delegate) that
    /// a property has changed, the event providing the name of the property.
    /// </remarks>
    private void NotifyPropertyChanged(String info)
    {
      if (this.PropertyChanged != null)
      {
        this.PropertyChanged(this, new PropertyChangedEventArgs(info));
      }
    }

    #endregion

    /// <summary>
    /// Initialize all fields of the private class.
    /// </summary>
    private void InitializeFields()
    {
      // This runs after the field initializers, so ShowLink starts as false here. _isAceConfigured
      // and _isBonjour are not touched and keep their initializer values.
      this._selected = false;
      this._isLxi = false;
      this._lxiClass = string.Empty;
      this._ip = string.Empty;
      this._mac = string.Empty;
      this._hostName = string.Empty;
      this._description = string.Empty;
      this._showLink = false;
      this._excluded = false;
    }

    /// <summary>
    /// Sets the property value, notifying the listener using its name, but only
    /// if the new value differs from the old value.
    /// </summary>
    /// <typeparam name="T">Type of property.</typeparam>
    /// <param name="currentValue">Reference to a private field containing the current value.</param>
    /// <param name="newValue">The new value of the property, passed by value.</param>
    /// <param name="propertyName">Name of the property, usually passed using magic macro &quot;PropertyName&quot;.</param>
    private void setPropertyValue<T>(ref T currentValue, T newValue, string propertyName)
    {
      if (!object.Equals(newValue, currentValue))
      {
        currentValue = newValue;
        this.NotifyPropertyChanged(propertyName);
      }
    }
    #endregion
    
    /// <summary>
    /// Construct based on IPAdressEx.
    /// </summary>
    /// <param name="hostInfo">IPAddressEx that was probably returned by function in the Agilent.TMFramework.Connectivity.IoConfiguration namespace.</param>
    public ItemData(IPAddressEX hostInfo)
    {
      this.InitializeFields();
      this._instrData = new Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary();
      // A null host gives an item with empty strings, no HostInfo and an empty InstrData.
      if (hostInfo == null)
      {
        return;
      }

      // The HostInfo setter already copies the valid fields. The second copy repeats the same
      // values, so setPropertyValue raises no further events.
      this.HostInfo = hostInfo;
      this.CopyPublicProperties(hostInfo);
    }

    private string _lxiClass = string.Empty;
    private string _ip = string.Empty;
    private string _mac = string.Empty;
    private string _hostName = string.Empty;
    private string _description = string.Empty;
    private IPAddressEX _hostInfo;
    private Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary _instrData;
    private bool _selected = false;
    private bool _isLxi = false;
    private bool _showLink = true;
    private bool _excluded = false;
    private bool _isAceConfigured = false;
    private bool _isBonjour = false;
  }
}
