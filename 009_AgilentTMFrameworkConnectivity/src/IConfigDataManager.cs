/*
 * Contract for getting the ConfigData and for saving or deleting one IocElement at a time.
 */
using Agilent.TMFramework.Connectivity.Model;




namespace Agilent.TMFramework.Connectivity
{
	public interface IConfigDataManager
	{
		ConfigData GetConfigData();

		void DeleteElement(IocElement element);
		void SaveElement(IocElement element);
	}
}
