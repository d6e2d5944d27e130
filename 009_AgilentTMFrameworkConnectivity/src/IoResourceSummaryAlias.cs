using System;


namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Mirrors the settings provided by IocVisaAlias for use in 
    /// serialization without the ControlState values which are special
    /// to the construction of the configuration dialogs.
    /// </summary>
    [Serializable]
    public class IoResourceSummaryAlias
    {
        /// <summary>
        /// Maps to IocVisaAlias.VisaAlias
        /// </summary>
        public string AliasName = String.Empty;

        /// <summary>
        /// Maps to IocVisaAlias.VisaAddress;
        /// </summary>
        public string InstrumentVisaName = String.Empty;



        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="alias"></param>
        public IoResourceSummaryAlias(
            IocVisaAlias alias)
            : this()
        {
            // alias must not be null; both values are copied once and do not track later changes
            // to the alias.
            this.AliasName = alias.VisaAlias;
            this.InstrumentVisaName = alias.VisaAddress;
        }

        /// <summary>
        /// Default constructor used for serialization.
        /// </summary>
        public IoResourceSummaryAlias()
        {
        }
    }
}
