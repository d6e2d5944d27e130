/*
 * Scans the intfcfg folder under the application's startup path for DLLs whose names contain
 * IocAgent. Each one is loaded by its file name, and an instance of the type with that same name
 * is created and kept as a ConfigAgentRecord. LoadConfigAgents rebuilds, sorts and logs the list.
 * Agents hands out a snapshot of it, so callers see nothing until LoadConfigAgents has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>Discovers instrument configuration agent objects (*IocAgent*.dll), and makes
    /// a list of them</summary>
    public class ConfigAgentDiscoveryIntfcfg : IConfigAgentDiscovery
    {
        /// <summary>
        /// Filled only by LoadConfigAgents; Agents copies it into a new array, so callers never
        /// hold this list itself.
        /// </summary>
        private List<ConfigAgentRecord> _discoveredAgents = new List<ConfigAgentRecord>();

        public ConfigAgentDiscoveryIntfcfg()
        {
        }

        public void LoadConfigAgents()
        {
            /*****************
            * IocAgent*.dll's
            ******************/
            // Needs a full path otherwise proxybinder just loads LocalComAgent if run in application root.
            String location = System.IO.Path.Combine(Application.StartupPath, "intfcfg");
            String filter = "*IocAgent*.dll";
            // Clearing first means a repeated call replaces the previous results instead of
            // appending duplicates.
            _discoveredAgents.Clear();
            try
            {
                // If the intfcfg folder is missing, this throws, the outer catch logs it, and the
                // list stays empty.
                string[] agents = Directory.GetFiles(location, filter);
                foreach (string agent in agents)
                {
                    string agentName = System.IO.Path.GetFileNameWithoutExtension(agent);
                    try
                    {
                        // The file name serves as both assembly name and type name, so an agent
                        // must define a type of exactly that name with a public parameterless
                        // constructor; otherwise GetType returns null or CreateInstance throws,
                        // and the agent is skipped.
                        Assembly asm = Assembly.Load(agentName);
                        Type agentType = asm.GetType(agentName);
                        object agentObject = Activator.CreateInstance(agentType);
                        ConfigAgentRecord record = new ConfigAgentRecord(agentName, agentObject, agentType);
                        _discoveredAgents.Add(record);
                    }
                    catch (Exception error)
                    {
                        // A failing agent is logged and skipped without stopping the scan of the
                        // remaining files.
                        IoLog.Error(error.ToString(), "Assembly.Load of " + agentName + " failed");
                    }
                }

                // Sort by the AutoConfigPriority property
                _discoveredAgents.Sort();

                // Log the result
                IoLog.Message("***** IocAgents Found ******", "ConfigAgentDiscoveryIntfcfg.LoadConfigAgents");
                IoLog.Indent();
                foreach (ConfigAgentRecord record in _discoveredAgents)
                {
                    IoLog.Message(string.Format("AutoConfigPriority={0,6}: {1}", record.AutoConfigPriority, record.AgentName), "LoadConfigAgents");
                }
                IoLog.Unindent();
            }
            catch (Exception error)
            {
                IoLog.Error(error.ToString(), "ConfigAgentDiscoveryIntfcfg.LoadConfigAgents failed");
            }
        }
        
        public ConfigAgentRecord[] Agents()
        {
            if (_discoveredAgents == null)
            {
                _discoveredAgents = new List<ConfigAgentRecord>();
            }
            return _discoveredAgents.ToArray();
        }
    }
}
