namespace Agilent.TMFramework.Connectivity
{
    //sometimes the array index is given numeric values, because they are stored 
    //  to file in the registry and their values are important
    public enum Gpib32Status
    {
       NIInstalledFile = 0,
        TallalorInstalledFile = 1,
        OverWrtByNIRegistryChanged = 2,
        OverWrtByNIRegistryNotChanged = 3,
        OverWrtByTallalor = 4,
        NoFile = 5,
        /// <summary>
        /// At 99, Unknown stays clear of the 0 to 5 file states.
        /// </summary>
        Unknown = 99
    }
}
