using System.Drawing;

namespace Agilent.TMFramework.Connectivity
{
    ///<summary>
    /// Represents a VISA alias element in the logical model.
    /// </summary>
    public class IocVisaAlias : IocElement
    {
        private string m_visaAlias = string.Empty;
        private string m_visaAddress = string.Empty;
        private string m_siclAddress = string.Empty;

        ///<summary> Constructs a new visa alias instance with default settings.</summary>
        public IocVisaAlias()
            : base()
        {
        }
        ///<summary> Gets the visa alias as the formatted display string.</summary>
        public override string DisplayName
        {
            get { return FormatDisplayName(VisaAlias, null); }
        }
        ///<summary> Gets or sets the name to display for this visa alias.</summary>
        public override string FriendlyName
        {
            get { return VisaAlias; }
            set { VisaAlias = value; }
        }
        ///<summary> Gets the visa alias's current display state.</summary>
        public override IocElementDisplayState DisplayState
        {
            get
            {
                return IocElementDisplayState.Default;
            }
        }
        ///<summary> Gets or sets the visa alias used to identify the instrument.</summary>
        public string VisaAlias
        {
            get
            {
                return m_visaAlias;
            }
            set
            {
                m_visaAlias = value;

                // Reset the hash key to match with the alias for speedy hash key lookups
                HashKey = value;

                // Reset the explicit name to match with the alias for maximum comaptibility 
                // with IOLibagent. IOLibagent uses the next explicit name down from the 
                // primary visa address for the alias name
                m_explicitName = value;
            }
        }
        ///<summary> Gets or sets the visa address.</summary>
        public string VisaAddress
        {
            get
            {
                return m_visaAddress;
            }
            set
            {
                m_visaAddress = value;
            }
        }
        ///<summary> Gets or sets the sicl address.</summary>
        public string SiclAddress
        {
            get
            {
                return m_siclAddress;
            }
            set
            {
                m_siclAddress = value;
            }
        }

        public override bool IsIdentical(IocElement element)
        {
            // Both base-class equality and all three string fields must match; a non-alias element
            // is never identical.
            bool baseres = base.IsIdentical(element);
            bool myres = false;
            if (element is IocVisaAlias)
            {
                IocVisaAlias ivisa = (IocVisaAlias)element;
                myres = m_visaAlias == ivisa.m_visaAlias &&
                    m_visaAddress == ivisa.m_visaAddress &&
                    m_siclAddress == ivisa.m_siclAddress;
            }
            if (baseres)
            {
                return myres;
            }
            return false;
        }
        /// <summary>
        /// Equivalence compares only the alias text, so aliases with different addresses still
        /// count as equivalent.
        /// </summary>
        public override bool IsEquivalent(IocElement element)
        {
            if (!(element is IocVisaAlias))
                return false;
            else if (this.VisaAlias != ((IocVisaAlias)element).VisaAlias) 
                return false;
            return true;
        }
        public override IocElement MakeCopy()
        {
            IocVisaAlias alias = new IocVisaAlias();
            // Copies base data and then the alias, VISA address and SICL address fields.
            this.CopyData(alias);
            return alias;
        }
        public override void MergeElement(IocElement element)
        {
            base.MergeElement(element);
            if (element is IocVisaAlias)
            {
                IocVisaAlias s = (IocVisaAlias)element;
                // Merging fills only fields that are still empty, so values already set are kept.
                if (m_visaAlias == string.Empty)
                {
                    m_visaAlias = s.m_visaAlias;
                }
                if (m_visaAddress == string.Empty)
                {
                    m_visaAddress = s.m_visaAddress;
                }
                if (m_siclAddress == string.Empty)
                {
                    m_siclAddress = s.m_siclAddress;
                }
            }
        }
        public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
        {
            IocVisaAliasPropertiesView view = new IocVisaAliasPropertiesView(this, model, services);
            // The view is created hidden; the caller decides when to show it.
            view.Hide();
            return view;
        }
        public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
        {
            IocVisaAliasPropertiesDialog dialog = new IocVisaAliasPropertiesDialog(this, model, services);
            dialog.Hide();
            dialog.UpdatePropertiesDialog();
            return dialog;
        }
        public override Icon GetIcon(IocElementDisplayState State)
        {
            Icon icon = null;
            // Every state falls through to the same default icon.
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
                default:
                    break;
            }
            icon = (Icon)ResMgr.GetObject("Icon_VisaAlias_Default");
            return icon;
        }
        protected void CopyData(IocVisaAlias element)
        {
            // The fields are set directly, so the copy's hash key and explicit name come only from
            // the base copy, not from the VisaAlias setter.
            base.CopyData(element);
            element.m_siclAddress = this.m_siclAddress;
            element.m_visaAddress = this.m_visaAddress;
            element.m_visaAlias = this.m_visaAlias;
        }


        /// <summary>
        /// Dump the visa alias contents to a string for debugging 
        /// and/or support purposes
        /// </summary>
        /// <returns>A testable/printable string that describes the object.</returns>
        public override string DumpString()
        {
            string dump = base.DumpString();
            // The SICL address is not part of the dump.
            dump += "\nIocVisaAlias:";
            dump += "\n   VisaAlias = " + VisaAlias;
            dump += "\n   VisaAddress = " + VisaAddress;
            dump += "\n";
            return dump;
        }
    }
}
