namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Allows for static injection of a Public Visa list from a TestVisaOpenDiscovery object
    /// without reliance upon the IOLibrary for ACE or NI VISA discovery services.
    /// 
    /// Useful only for unit testing.
    /// </summary>
    public class TestVisaSummary : VisaSummary
    {
        /// <summary>
        /// Create an Agilent or non-Agilent VisaSummary object 
        /// </summary>
        /// <returns>The created object</returns>
        public static TestVisaSummary CreateInstance(IocModel iocm)
        {
            // The test provider replaces the real discovery before DiscoverAndSummarize runs. From
            // there on the same merge and case-number logic applies to the injected public VISA
            // list.
            TestVisaSummary object_retn = new TestVisaSummary();
            object_retn.m_visaOpenDiscoveryProvider = new TestVisaOpenDiscovery();
            object_retn.DiscoverAndSummarize(iocm);
            return object_retn;
        }

    }
}
