namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// The agent's int results as IocAgent reads them: nonzero is success.
    /// </summary>
    internal sealed class IocConstants
    {
        public const int TRUE = 1;
        public const int FALSE = 0;
    }
}
