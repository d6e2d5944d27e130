namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// A class to be used for unit test code. It overloads the VISA resource discovery methods
    /// so that the caller can control the "discovered" VISA resources.
    /// </summary>
    public class TestVisaOpenDiscovery : VisaOpenDiscovery
    {
        /// <summary>
        /// Static fields are shared by all instances and persist between tests, so each test should
        /// set the values it relies on.
        /// </summary>
        static private VisaRecord[] m_agRecordArray = new VisaRecord[0];
        static private VisaRecord[] m_mainRecordArray = new VisaRecord[0];
        /// <summary>
        /// Preset defaults let tests run MainVisaDiscovery without setting anything first.
        /// </summary>
        static private int m_mainVisaImplVersion = 0x12345678;
        static private int m_mainVisaManfId = 0x1234;
        static private string m_mainVisaManfName = "ACME VISA company";

        /// <summary>
        /// The VisaRecord array for the Agilent VISA discovery method to return.
        /// </summary>
        static public VisaRecord[] AgRecordArray
        {
            get { return TestVisaOpenDiscovery.m_agRecordArray; }
            set { TestVisaOpenDiscovery.m_agRecordArray = value; }
        }

        /// <summary>
        /// The VisaRecord array for the Main VISA discovery method to return.
        /// </summary>
        static public VisaRecord[] MainRecordArray
        {
            get { return TestVisaOpenDiscovery.m_mainRecordArray; }
            set { TestVisaOpenDiscovery.m_mainRecordArray = value; }
        }

        /// <summary>
        /// The Main VISA implementation version for the Main VISA discovery method to return.
        /// </summary>
        static public int MainVisaImplVersion
        {
            get { return TestVisaOpenDiscovery.m_mainVisaImplVersion; }
            set { TestVisaOpenDiscovery.m_mainVisaImplVersion = value; }
        }
        /// <summary>
        /// The Main VISA manufacturer id for the Main VISA discovery method to return.
        /// </summary>
        static public int MainVisaManfId
        {
            get { return TestVisaOpenDiscovery.m_mainVisaManfId; }
            set { TestVisaOpenDiscovery.m_mainVisaManfId = value; }
        }
        /// <summary>
        /// The Main VISA manufacturer name for the Main VISA discovery method to return.
        /// </summary>
        static public string MainVisaManfName
        {
            get { return TestVisaOpenDiscovery.m_mainVisaManfName; }
            set { TestVisaOpenDiscovery.m_mainVisaManfName = value; }
        }

        /// <summary>
        /// Overrides the Agilent VISA Discovery process. Instead of discovering the Agilent IO Libary, it just returns a caller-specified list of VISA resources.
        /// </summary>
        /// <param name="model"></param>
        /// <returns>A caller-specified list of VisaRecords.</returns>
        public override VisaRecord[] AgilentVisaDiscovery(IocModel model)
        {
            // The model argument is ignored and no IO Library is touched.
            return AgRecordArray;
        }

        /// <summary>
        /// Returns the preset values instead of querying VISA; the array is the same instance the
        /// caller stored, not a copy.
        /// </summary>
        public override VisaRecord[] MainVisaDiscovery(out int visaImplVersion, out int manfId, out string manfName)
        {
            visaImplVersion = MainVisaImplVersion;
            manfId = MainVisaManfId;
            manfName = MainVisaManfName;
            return MainRecordArray;
        }
    }
}
