namespace Agilent.TMFramework.Connectivity
{
    //sometimes the array index is given numeric values, because they are stored 
    //  to file in the registry and their values are important
    public enum AgilentVisaStatus
    {
        Primary = 7,
        PrimaryAsSecondary = 6,
        SecondaryAsPrimary = 5,
        Secondary = 4,
        /// <summary>
        /// No member has the value 3. New members must not reuse a stored number.
        /// </summary>
        PrimaryNoVisa32 = 2,
        SecondaryNoVisa32 = 1,
        NotInstalled = 0

    }
}
