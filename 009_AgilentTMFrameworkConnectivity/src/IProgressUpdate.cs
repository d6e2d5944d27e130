/*
 * Contract for reporting progress as text, or as text with min, count and max values, and for
 * setting or testing a cancel request.
 */
using Agilent.TMFramework.Connectivity.Model;




namespace Agilent.TMFramework.Connectivity
{
    public interface IProgressUpdate
    {
        bool CancelDiscoveryTestAndReset();
        void CancelDiscovery(bool cancel);
		void LogProgress(string description);
		void LogProgress(string description, int min, int count, int max);
    }
}
