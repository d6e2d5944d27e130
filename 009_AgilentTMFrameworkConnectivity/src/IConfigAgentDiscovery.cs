/*
 * Contract with one loading method and one method that returns ConfigAgentRecord entries as an
 * array.
 */
using Agilent.TMFramework.Connectivity.Model;




namespace Agilent.TMFramework.Connectivity
{
	public interface IConfigAgentDiscovery
	{
        void LoadConfigAgents();
        ConfigAgentRecord[] Agents();
	}
}
