/*
 * Turns a VisaSummary into a list of VisaOpenRollupStruct rows, one per VISA record, each given a
 * status symbol, localized texts and up to two help-button actions. AnalyzeVisaData must be called
 * after construction before ResultList holds anything, and each call replaces that list. Each
 * record's CaseNumber, forced to 8 when the summary's vendor flag is set, selects a group in the
 * switch; most groups then choose between a resource key ending in _NI and a plain one according
 * to isNI. Case 47 and unrecognised numbers go through SetInvalidState and are logged with IoLog.
 */
using System;
using System.Globalization;

namespace Agilent.TMFramework.Connectivity
{
    internal sealed class VisaOpenAnalysis
    {
        /// <summary>
        /// Compared with the summary's PublicVisaManufacturerId to decide isNI.
        /// </summary>
        const int NIMfgId = 4086;
        VisaSummary _summary;
        /// <summary>
        /// Starts empty and is replaced by AnalyzeVisaData, so before the first call ResultList is
        /// an empty list, not null.
        /// </summary>
        System.Collections.Generic.List<VisaOpenRollupStruct> _items = new System.Collections.Generic.List<VisaOpenRollupStruct>();

		public VisaOpenAnalysis(VisaSummary summary)
        {
			_summary = summary;
        }

        /// <summary>
        /// Returns the current list object; since AnalyzeVisaData assigns a new one, a reference
        /// taken earlier keeps the previous results.
        /// </summary>
        public System.Collections.Generic.List<VisaOpenRollupStruct> ResultList { get { return _items; } }

        /// <summary>
        /// Rebuilds ResultList from the summary given to the constructor. Records are handled in
        /// array order and each produces exactly one row.
        /// </summary>
        public void AnalyzeVisaData()
        {
            _items = new System.Collections.Generic.List<VisaOpenRollupStruct>();
            // A null summary leaves ResultList empty.
            if (_summary == null)
                return;
            string visaManufacturerName = _summary.PublicVisaManufacturerName;
            // Both conditions must hold: the vendor flag must be false and the manufacturer id
            // must equal NIMfgId. Example: id 4086 with the vendor flag true gives false, so every
            // plain, non-_NI text is used.
            bool isNI = (!_summary.PublicVisaIsAgilent) && (_summary.PublicVisaManufacturerId == NIMfgId);
            foreach (VisaRecord v in _summary.PublicVisaRecordArray)
            {
                // The row is built from the record and from whether PassportState equals Enabled;
                // its CaseNumber drives the switch below.
                VisaOpenRollupStruct item = new VisaOpenRollupStruct(v, _summary.PassportState == VisaSummary.PassportStateEnum.Enabled);
                int caseNo = item.CaseNumber;
				// With the summary's vendor flag set, every record is treated as case 8 whatever
				// its own CaseNumber, so all rows get the Ok texts of the first group.
				if (_summary.PublicVisaIsAgilent)
					caseNo = 8;
                // The two-digit group labels, and the numbers in the resource keys, are
                // hexadecimal spellings of a case in the group: case 11 uses Case0b keys, case 43
                // uses Case2b, and 24, which is 0x18, heads the Case18 group.
                switch (caseNo)
                {
                    // 8, 10, 12, 14
                    case 8:     // Normal operation, Discovered interface is NOT 488.2
                    case 10:    // Normal operation, Accessible discovered interface is NOT 488.2
                    case 12:    // Normal operation, No discovered interface because Not Accessible
                    case 14:    // Normal operation, No discovered interface because Not Accessible
                    case 0:     // Normal operation, no alternate or discovered interface
                    case 2:     // Normal operation, no discovered interface because Not Accessible
                        // Ok group with no buttons set; only the detail text varies with isNI.
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Ok;
                        item.StatusDescription = ResMgr.GetString("VisaOpen_Case08_StatusDescription");
                        item.ShortDescription = ResMgr.GetString("VisaOpen_Case08_ShortDescription");
                        if (isNI)
                            item.DetailDescription = ResMgr.GetString("VisaOpen_Case08_DetailDescription_NI");
                        else
                            item.DetailDescription = ResMgr.GetString("VisaOpen_Case08_DetailDescription");
                        break;
                    
                    // 01
                    case 1: // Not supportable configuration for non-NI systems (Agilent tools don't recognize interface)?
                        // Problem row. The first button depends on isNI, and the non-_NI detail
                        // text is formatted with the manufacturer name; the second button is the
                        // same in both branches.
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Problem;
                        item.StatusDescription = ResMgr.GetString("VisaOpen_Case01_StatusDescription");
                        item.ShortDescription = ResMgr.GetString("VisaOpen_Case01_ShortDescription");
                        if (isNI)
                        {
                            item.DetailDescription = ResMgr.GetString("VisaOpen_Case01_DetailDescription_NI");
                            item.Button1Name = ResMgr.GetString("VisaOpen_Case01_Button1_Name_NI");
                            item.Button1Action = VisaOpenButtonActions.HowToEnablePassport.ToString();
                        }
                        else
                        {
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case01_DetailDescription"), visaManufacturerName);
                            item.Button1Name = ResMgr.GetString("VisaOpen_Case01_Button1_Name");
                            item.Button1Action = VisaOpenButtonActions.NonNIVisaConflicts.ToString();
                        }
                        item.Button2Name = ResMgr.GetString("VisaOpen_Case01_Button2_Name");
                        item.Button2Action = VisaOpenButtonActions.GeneralVisaConfiguration.ToString();
                        break;
                    
                    // 0b
                    case 11: // Normal operation, NI discovered interface is not 488.2
                        // Ok with the same three texts for every vendor and no buttons.
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Ok;
                        item.StatusDescription = ResMgr.GetString("VisaOpen_Case0b_StatusDescription");
                        item.ShortDescription = ResMgr.GetString("VisaOpen_Case0b_ShortDescription");
                        item.DetailDescription = ResMgr.GetString("VisaOpen_Case0b_DetailDescription");
                        break;
                    
                    // 05, 07
                    case 5: // Not visible in NI FindRsrc tool because...
                    case 7: // Not visible in NI FindRsrc tool because Not Accessible and no Alt NI to fall back on
                        // Cases 5 and 7 share the Case05 texts; the detail text gets the record's
                        // resource descriptor as its only argument.
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Ok;
                        item.StatusDescription = ResMgr.GetString("VisaOpen_Case05_StatusDescription");
                        item.ShortDescription = ResMgr.GetString("VisaOpen_Case05_ShortDescription");
                        item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case05_DetailDescription"), item.ResourceDescriptor);
                        item.Button1Name = ResMgr.GetString("VisaOpen_Case05_Button1_Name");
                        item.Button1Action = VisaOpenButtonActions.WhyNotVisibleInViFindRsrc.ToString();
                        break;
                    
                    // 18
                    case 24:    // Visa Name changes, Not Accessible and interfaces are not 488.2
                    case 30:    // Visa Name changes, Accessible and interfaces are not 488.2
                    case 26:    // Visa Name changes, Accessible and discovered interface is not 488.2
                    case 28:    // Visa Name changes, Accessible and discovered interface is 488.2
                    case 16:    // Visa Name changes, Accessible
                    case 18:    // Visa Name changes, not Accessible
                        // Warning row; both the short and the detail texts take the alternate
                        // resource descriptor as their only argument.
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Warning;
                        item.StatusDescription = ResMgr.GetString("VisaOpen_Case18_StatusDescription");
                        item.ShortDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case18_ShortDescription"), item.AlternateResourceDescriptor);
                        item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case18_DetailDescription"), item.AlternateResourceDescriptor);
                        item.Button1Name = ResMgr.GetString("VisaOpen_Case18_Button1_Name");
                        item.Button1Action = VisaOpenButtonActions.WhyDoesTheVisaNameChange.ToString();
                        break;
                    
                    // 11
                    case 17:    // Visa Name changes, Accessible and interface is 488.2
                    case 19:    // Visa Name changes, Accessible and interface is not 488.2
                    case 21:    // Visa Name changes, not Accessible and interface is 488.2
                    case 23:    // Visa Name changes, not Accessible and interface is not 488.2
                        // Unlike the Case18 group, the detail text here takes two arguments: the
                        // resource descriptor first and the alternate descriptor second.
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Warning;
                        item.StatusDescription = ResMgr.GetString("VisaOpen_Case11_StatusDescription");
                        item.ShortDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case11_ShortDescription"), item.AlternateResourceDescriptor);
                        item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case11_DetailDescription"), item.ResourceDescriptor, item.AlternateResourceDescriptor);
                        item.Button1Name = ResMgr.GetString("VisaOpen_Case11_Button1_Name");
                        item.Button1Action = VisaOpenButtonActions.WhyDoesTheVisaNameChange.ToString();
                        break;
                    
                    // 28
                    case 40:    // 488.2, Accessible
                    case 44:    // 488.2, Not Accessible
                        // Ok row whose button is the same for every vendor; isNI only picks which
                        // detail key is formatted with the alternate descriptor.
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Ok;
                        item.StatusDescription = ResMgr.GetString("VisaOpen_Case28_StatusDescription");
                        item.ShortDescription = ResMgr.GetString("VisaOpen_Case28_ShortDescription");
                        item.Button1Name = ResMgr.GetString("VisaOpen_Case28_Button1_Name");
                        item.Button1Action = VisaOpenButtonActions.GeneralInformationAboutHiddenInterfaces.ToString();
                        if (isNI)
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case28_DetailDescription_NI"), item.AlternateResourceDescriptor);
                        else
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case28_DetailDescription"), item.AlternateResourceDescriptor);
                        break;
                    
                    // 21
                    case 33:    // Not accessible and interface is not 488.2
                        // Problem row. The _NI detail text takes three arguments, the descriptor
                        // and both interface names, and sets two buttons, while the plain detail
                        // takes only the descriptor and sets one button.
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Problem;
                        item.StatusDescription = ResMgr.GetString("VisaOpen_Case21_StatusDescription");
                        if (isNI)
                        {
                            item.ShortDescription = ResMgr.GetString("VisaOpen_Case21_ShortDescription_NI");
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case21_DetailDescription_NI"), item.ResourceDescriptor, item.AlternateResourceInterfaceName, item.DiscoveredResourceInterfaceName);
                            item.Button1Name = ResMgr.GetString("VisaOpen_Case21_Button1_Name_NI");
                            item.Button1Action = VisaOpenButtonActions.HowToEnablePassport.ToString();
                            item.Button2Name = ResMgr.GetString("VisaOpen_Case21_Button2_Name_NI");
                            item.Button2Action = VisaOpenButtonActions.GeneralInformationAboutHiddenInterfaces.ToString();
                        }
                        else
                        {
                            item.ShortDescription = ResMgr.GetString("VisaOpen_Case21_ShortDescription");
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case21_DetailDescription"), item.ResourceDescriptor);
                            item.Button1Name = ResMgr.GetString("VisaOpen_Case21_Button1_Name");
                            item.Button1Action = VisaOpenButtonActions.GeneralInformationAboutHiddenInterfaces.ToString();
                        }
                        break;
                    
                    // 22
                    case 34:    // Accessible and discovered interface is not 488.2
                        // The short text is formatted with the discovered interface name in both
                        // branches, and both detail texts take the descriptor, that name and the
                        // manufacturer name, in that order.
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Problem;
                        item.StatusDescription = ResMgr.GetString("VisaOpen_Case22_StatusDescription");
                        item.ShortDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case22_ShortDescription"), item.DiscoveredResourceInterfaceName);
                        if (isNI)
                        {
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case22_DetailDescription_NI"), item.ResourceDescriptor, item.DiscoveredResourceInterfaceName, _summary.PublicVisaManufacturerName);
                            item.Button1Name = ResMgr.GetString("VisaOpen_Case22_Button1_Name_NI");
                            item.Button1Action = VisaOpenButtonActions.HowToDisablePassport.ToString();
                            item.Button2Name = ResMgr.GetString("VisaOpen_Case22_Button2_Name_NI");
                            item.Button2Action = VisaOpenButtonActions.GeneralInformationAboutHiddenInterfaces.ToString();
                        }
                        else
                        {
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case22_DetailDescription"), item.ResourceDescriptor, item.DiscoveredResourceInterfaceName, _summary.PublicVisaManufacturerName);
                            item.Button1Name = ResMgr.GetString("VisaOpen_Case22_Button1_Name");
                            item.Button1Action = VisaOpenButtonActions.GeneralInformationAboutHiddenInterfaces.ToString();
                        }
                        break;
                    
                    // 2b
                    case 43:    // Not accessible and alternate interface is 488.2
                        // Ok row whose short text names the alternate descriptor; the _NI branch
                        // adds a second button.
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Ok;
                        item.StatusDescription = ResMgr.GetString("VisaOpen_Case2b_StatusDescription");
                        item.ShortDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case2b_ShortDescription"), item.AlternateResourceDescriptor);
                        if (isNI)
                        {
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case2b_DetailDescription_NI"), item.AlternateResourceDescriptor);
                            item.Button1Name = ResMgr.GetString("VisaOpen_Case2b_Button1_Name_NI");
                            item.Button1Action = VisaOpenButtonActions.HowToDisablePassport.ToString();
                            item.Button2Name = ResMgr.GetString("VisaOpen_Case2b_Button2_Name_NI");
                            item.Button2Action = VisaOpenButtonActions.GeneralInformationAboutHiddenInterfaces.ToString();
                        }
                        else
                        {
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case2b_DetailDescription"), item.AlternateResourceDescriptor);
                            item.Button1Name = ResMgr.GetString("VisaOpen_Case2b_Button1_Name");
                            item.Button1Action = VisaOpenButtonActions.GeneralInformationAboutHiddenInterfaces.ToString();
                        }
                        break;
                    
                    // 25
                    case 37:    // Not accessible and interface is not 488.2, it's Passport but hidden
                        // Problem row built like case 33, but the plain detail text takes only the
                        // resource descriptor.
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Problem;
                        item.StatusDescription = ResMgr.GetString("VisaOpen_Case25_StatusDescription");
                        if (isNI)
                        {
                            item.ShortDescription = ResMgr.GetString("VisaOpen_Case25_ShortDescription_NI");
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case25_DetailDescription_NI", item.ResourceDescriptor, item.AlternateResourceInterfaceName));
                            item.Button1Name = ResMgr.GetString("VisaOpen_Case25_Button1_Name_NI");
                            item.Button1Action = VisaOpenButtonActions.HowToEnablePassport.ToString();
                            item.Button2Name = ResMgr.GetString("VisaOpen_Case25_Button2_Name_NI");
                            item.Button2Action = VisaOpenButtonActions.GeneralInformationAboutHiddenInterfaces.ToString();
                        }
                        else
                        {
                            item.ShortDescription = ResMgr.GetString("VisaOpen_Case25_ShortDescription");
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case25_DetailDescription"), item.ResourceDescriptor);
                            item.Button1Name = ResMgr.GetString("VisaOpen_Case25_Button1_Name");
                            item.Button1Action = VisaOpenButtonActions.GeneralInformationAboutHiddenInterfaces.ToString();
                        }
                        break;
                    
                    // 26
                    case 38:    // Accessible and discovered interface is not 488.2
                        // Problem row; the plain detail text takes the resource descriptor and the
                        // manufacturer name, the _NI one the descriptor and the alternate
                        // interface name.
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Problem;
                        item.StatusDescription = ResMgr.GetString("VisaOpen_Case26_StatusDescription");
                        if (isNI)
                        {
                            item.ShortDescription = ResMgr.GetString("VisaOpen_Case26_ShortDescription_NI");
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case26_DetailDescription_NI"), item.ResourceDescriptor, item.AlternateResourceInterfaceName);
                            item.Button1Name = ResMgr.GetString("VisaOpen_Case26_Button1_Name_NI");
                            item.Button1Action = VisaOpenButtonActions.HowToDisablePassport.ToString();
                            item.Button2Name = ResMgr.GetString("VisaOpen_Case26_Button2_Name_NI");
                            item.Button2Action = VisaOpenButtonActions.GeneralInformationAboutHiddenInterfaces.ToString();
                        }
                        else
                        {
                            item.ShortDescription = ResMgr.GetString("VisaOpen_Case26_ShortDescription");
                            item.DetailDescription = string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_Case26_DetailDescription"), item.ResourceDescriptor, visaManufacturerName);
                            item.Button1Name = ResMgr.GetString("VisaOpen_Case26_Button1_Name");
                            item.Button1Action = VisaOpenButtonActions.GeneralInformationAboutHiddenInterfaces.ToString();
                        }
                        break;
                    
                    // 2f
                    case 47: // Invalid combination of alternate and discovered connections
                        // The label "2f" is passed as a literal to the shared invalid-case log
                        // text, while the default branch passes the decimal case number.
                        string message = ResMgr.GetString("VisaOpen_Case2f_Message");
                        SetInvalidState(item, message);
                        IoLog.Message(string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_InvalidCaseLog"), "2f"), "Visa Open Analysis");
                        break;
                    
                    // 03
                    case 3: // Not supportable combination
                        // Problem row whose detail text depends on the interface type and, for
                        // "GPIB-VXI" types, on isNI; no button is set.
                        item.ShortDescription = ResMgr.GetString("VisaOpen_Case03_ShortDescription");
                        item.StatusSymbol = VisaOpenRollup.DisplayedStatus.Problem;
                        if (item.VisaInterfaceType.StartsWith("GPIB-VXI")) // early versions of NI VISA used "GPIB-VXI" which is the same as NI 488 
                        {
                            if (isNI)
                            {
                                item.DetailDescription = ResMgr.GetString("VisaOpen_Case03_DetailedDescription_NI");
                            }
                            else
                            {
                                item.DetailDescription = ResMgr.GetString("VisaOpen_Case03_DetailedDescription");
                                IoLog.Message("Case 03, interface type is GPIB-VXI, but NI VISA not installed - should be impossible", "Visa Open Analysis");
                            }
                        }
                        else
                            item.DetailDescription = ResMgr.GetString("VisaOpen_Case03_DetailedDescription_Impossible");
                        break;
                    
                    // All others - unknown or future
                    default:
                        // Unknown numbers are logged with the invariant culture, so case 50
                        // appears as "50" whatever the current culture.
                        string msg = ResMgr.GetString("VisaOpen_Case00_Message");
                        SetInvalidState(item, msg);
                        IoLog.Message(string.Format(CultureInfo.CurrentCulture, ResMgr.GetString("VisaOpen_InvalidCaseLog"), caseNo.ToString(CultureInfo.InvariantCulture)), "Visa Open Analysis");
                        break;
                }
                // Every record is added, invalid ones included, so ResultList ends with one row
                // per element of PublicVisaRecordArray.
                _items.Add(item);
            }
        }

        /// <summary>
        /// Returns a new VisaOpenRollup from its parameterless constructor on every call; it reads
        /// neither ResultList nor the summary.
        /// </summary>
        public VisaOpenRollup GetVisaDisplay()
        {
            return new VisaOpenRollup();
        }

        /// <summary>
        /// Marks a row as unknown: sets the Unknown symbol and the invalid-status texts, puts the
        /// given message in the detail text and sets the three button names to empty strings,
        /// leaving any button action fields as they were.
        /// </summary>
        private void SetInvalidState(VisaOpenRollupStruct s, string message)
        {
            s.StatusSymbol = VisaOpenRollup.DisplayedStatus.Unknown;
            s.StatusDescription = ResMgr.GetString("VisaOpen_InvalidStatus_StatusDescription");
            s.ShortDescription = ResMgr.GetString("VisaOpen_InvalidStatus_ShortDescription");
            s.DetailDescription = message;
            s.Button1Name = string.Empty;
            s.Button2Name = string.Empty;
            s.Button3Name = string.Empty;
        }
    }
}
