using System;

namespace Agilent.TMFramework.Connectivity {
/// <summary>
/// Models an instrument using the Rsib interface. This class contains the IP address (HostName)
/// as well as the Rsib-Specific visa and sicl addresses. 
/// </summary>
public class IocInstrumentRsib : IocInstrument {
    /// <summary>
	/// The default value (hard-coded) used when a hostname is not otherwise available
	/// </summary>
    public const string DefaultHostname = "0.0.0.0";

    /// <summary>
    /// The Ip Address or Hostname.
    /// </summary>
    private string m_hostName = string.Empty;

    /// <summary>
    /// Initializes a new instance of the IocInstrumentRsib class.
    /// </summary>
    public IocInstrumentRsib() {
        // Going through the property builds the VISA and SICL addresses at construction.
        HostName = LanDiscovery.HostNameDefault;
    }

    /// <summary>
    /// Gets or sets the IP Address or Hostname used to connect to the instrument.
    /// </summary>
    public override string HostName
    {
        get { return(m_hostName); } 
        // Every assignment rebuilds the VISA and SICL addresses. Code that writes m_hostName
        // directly, as CopyData, MergeElement and UpdateProperties do, skips that rebuild.
        set 
        {
            // Set the hostname
            m_hostName = value;

            // Update Visa and Sicl addresses to reflect the changed IP address
            UpdateVisaSiclAddresses();
        }
    }


#region IocElement implementation

    /// <summary>
    /// Gets the default alias base for this type of element if the user
    /// has not given the element an alias.
    /// </summary>
    public override string GetDefaultAliasBase() {
        return ResMgr.GetString("InstrumentRsib_DefaultAliasBase");
    }

    /// <summary>
    /// Determines whether the element is identical to the current
    /// element.
    /// </summary>
    /// <param name="element">The element to contrast with the current
    /// element.</param>
    public override bool IsIdentical(IocElement element) 
    {
        bool isIdentical = base.IsIdentical(element);
        bool isIdenticalProperties = false;

        // Verify that the element to contrast with is
        // of the same type as this element, and if so
        // cast to the appropriate type.
        if(element.GetType() == this.GetType()) {
            IocInstrumentRsib concreteElement = (IocInstrumentRsib)element;
            isIdenticalProperties = (
                    m_hostName == concreteElement.m_hostName
            );
        }

        // Both checks must hold. Another element type always gives false, and host names are
        // compared case-sensitively, so "Scope" and "scope" differ.
        if (isIdentical) {
            return isIdenticalProperties;
        } else {
            return(false);
        }
    }

    /// <summary>
    /// Determines whether the element is the essentially same element as
    /// the current element.
    /// </summary>
    /// <param name="element">The element to contrast with the current
    /// element.</param>
    public override bool IsEquivalent(IocElement element) 
    {
        bool isEquivalent = base.IsEquivalent(element);
        // Equivalence depends on the base class alone; the host name plays no part.
        bool isEquivalentProperties = true;
        if (isEquivalent) {
            return isEquivalentProperties;
        } else {
            return(false);
        }
    }

    /// <summary>
    /// Makes a copy of and returns a new element, which is a copy of
    /// the current element including all the data and structural
    /// dependents.
    /// </summary>
    public override IocElement MakeCopy() {
        // The constructor builds addresses from the default host name. CopyData then overwrites
        // m_hostName without going through HostName.
        IocInstrumentRsib element = new IocInstrumentRsib();
        CopyData(element);
        return(element);
    }

    /// <summary>
    /// Attempts a full merge (rules 1-4) for any of the concrete properties and structural
    /// dependents.
    /// </summary>
    /// <param name="element">The element to merge with.</param>
    public override void MergeElement(IocElement element) 
    {
        // Merge base-class first
        base.MergeElement(element);
      
        // The other host name is adopted only while this one still equals DefaultHostname, so a
        // host name that was already set wins the merge.
        if (element is IocInstrumentRsib)
        {
            IocInstrumentRsib other = (IocInstrumentRsib)element;
            // Allow hostname merge if old hostname is HostnameDefault
            if (this.m_hostName == DefaultHostname) 
                this.m_hostName = other.m_hostName;
        }
    }

    /// <summary>
    /// Creates a default view used to display the properties of this 
    /// <c>IocInstrument</c>.
    /// </summary>
    /// <param name="model">The ACE <c>IocModel</c>.</param>
    /// <param name="services">The ACE <c>ApplicationServices</c>.</param>
    public override IocElementPropertiesView CreateDefaultPropertiesView(
            IocModel model, 
            ApplicationServices services
        )
    {
        IocInstrumentPropertiesView view = 
                new IocInstrumentRsibPropertiesView(
                        this, 
                        model, 
                        services
                    );

        // The view starts hidden; the caller decides when to show it.
        view.Hide();
        return (view);
    }

    /// <summary>
    /// Creates a default dialog used to display the properties of this 
    /// element.
    /// </summary>
    /// <param name="model">The ACE <c>IocModel</c>.</param>
    /// <param name="services">The ACE <c>ApplicationServices</c>.</param>
    public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(
            IocModel model, 
            ApplicationServices services
        )
    {
        IocInstrumentPropertiesDialog dialog =
                new IocInstrumentRsibPropertiesDialog(
                        this,
                        model,
                        services
                    );

        // The dialog is hidden and filled from this element before it is returned.
        dialog.Hide();
        dialog.UpdatePropertiesDialog();

        return dialog;
    }

    /// <summary>
    /// Provides a human readable representation of properties of this object
    /// suitable for debugging.
    /// </summary>
    public override string DumpString() {
        string s = base.DumpString();
        s = s + "\nIocInstrumentRsib:\n   HostName = " + this.HostName;
        return(s);
    }


   #endregion // IocElement implementation

#region IocInstrument Implementation

    /// <summary>
    /// Updates the VisaAddress, SiclAddress and ModelCode properties from other parts of
    /// the IocInstrument.
    /// </summary>
    protected override void UpdateVisaSiclAddresses()
    {

       // update VisaAddress
       m_visaAddress = m_visaInterfaceId + "::" + m_hostName + "::INSTR";

       // update SiclAddress
       if (m_siclInterfaceId != null && m_siclInterfaceId != String.Empty)
           m_siclAddress = m_siclInterfaceId + "[" + m_hostName + "]";

        // For a VISA interface id "TCPIP0" and host "myhost", the VISA address is
        // "TCPIP0::myhost::INSTR". An empty or null SICL interface id leaves the SICL address as
        // it was. The base class runs afterwards, so it sees the new addresses.
        base.UpdateVisaSiclAddresses();
    }

    /// <summary>
    /// Updates the properties based on what the visa and sicl address are
    /// </summary>
    protected override void UpdateProperties() 
    {
        // Update VisaInfo object
        VisaInfo visaInfo = new VisaInfo(m_visaAddress);

        // Update HostName from VisaInfo  
        m_hostName = visaInfo.GetStringParam(0, DefaultHostname);

        // m_hostName is taken from parameter 0 of the VISA address, or DefaultHostname when there
        // is none. It is set on the field, so the addresses are not rebuilt from it.
        base.UpdateProperties();
    }

#endregion // IocInstrument Implementation

#region Protected members

    /// <summary>
    /// Copies all the data in this class to the IocInstrument element param. Structural
    /// dependents are not copied.
    /// </summary>
    /// <param name="element">IocInstrument element to have its data copied</param>
    protected void CopyData(IocInstrumentRsib element) 
    {
        // Copy data from base class
        base.CopyData(element);

        // Copy data members
        element.m_hostName = this.m_hostName;
    }
    #endregion

}

}
