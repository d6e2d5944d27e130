using System.Globalization;
using System.Resources;

namespace Agilent.TMFramework.DevApps
{
    /// <summary>
    /// String table of the IO Monitor programs and their libraries: reads "&lt;namespace&gt;.Res"
    /// from this assembly.
    /// </summary>
    public sealed class ResMgr
    {
        private static ResourceManager s_rm;

        private ResMgr()
        {
        }

        private static ResourceManager GetLoader()
        {
            if (s_rm == null)
            {
                lock (typeof(ResMgr))
                {
                    if (s_rm == null)
                    {
                        s_rm = new ResourceManager(typeof(ResMgr).Namespace + ".Res", typeof(ResMgr).Assembly);
                    }
                }
            }
            return s_rm;
        }

        /// <summary>
        /// The string of the key, or null for a key the table lacks.
        /// </summary>
        public static string GetString(string name)
        {
            return GetLoader().GetString(name, (CultureInfo)null);
        }
    }
}
