using System;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary> HelpConstants </summary>
    /// <remarknts>
    /// The compiled help file (.chm) must be named as follows: [Namespace].chm
    /// Namespace is defined for example in NamespaceInfo.cs [Assembly: System.CLSCompliant(true)]
    /// and is stored in System.Reflection.Assembly.GetAssembly(typeof(MyClass)).GetName().Name
    /// </remarknts>
    internal sealed class HelpConstants
    {
        #region Instance Members

        #region Members

        /// <summary>
        /// Example help link
        /// </summary>
        public const string ExampleHelpLink = "#ExampleHelpLink";

        #endregion

        #endregion
    }
}
