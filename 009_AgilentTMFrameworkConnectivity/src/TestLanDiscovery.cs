
/*
 * Provides a LanDiscovery subclass that can only be built through a factory that sets the
 * inherited mTestMode flag to true.
 */
namespace Agilent.TMFramework.Connectivity
{
    public class TestLanDiscovery : LanDiscovery
    {
        /// <summary>
        /// Private, so CreateInstance is the only way to make an instance and mTestMode is always
        /// set.
        /// </summary>
        private TestLanDiscovery(IocInterfaceTcpip iociLan, ApplicationServices appServices) : base(iociLan, appServices) { }

        public static TestLanDiscovery CreateInstance(IocInterfaceTcpip iociLan, ApplicationServices appServices) 
        {
            // The object initializer runs after the base constructor, so code in that constructor
            // still sees the earlier mTestMode value.
            return new TestLanDiscovery(iociLan, appServices){mTestMode = true};
        }
    }
}
