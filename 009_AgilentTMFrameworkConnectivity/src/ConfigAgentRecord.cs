using System;
using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity
{
  /// <summary>
  /// Record of a configuration agent and its auto-configure priority.
  /// </summary>
  /// <remarks>
  /// Used for AutoConfigure.  A single object of this type will exist
  /// for each agent matching the configuration agent spec.
  /// The compareTo function allows the list to be sorted.
  /// </remarks>
  public class ConfigAgentRecord : IComparable
  {
    /// <summary>
    /// The (singleton) instance of the assembly exporting this agent.
    /// </summary>
    public object AgentAssemblyInstance;

    /// <summary>
    /// The type of the assembly exporting this agent.
    /// </summary>
    public Type AgentType;
    
    /// <summary>
    /// A reference to the agent instance.
    /// </summary>
    public IocAgent AgentInstance;
    
    /// <summary>
    /// The priority, deduced from AgentSpec (overridden for specific agents).
    /// </summary>
    public int AutoConfigPriority;

    /// <summary>
    /// The name of this agent.
    /// </summary>
    public string AgentName = string.Empty;

    /// <summary>
    /// Constructor for an agent record.
    /// </summary>
    /// <param name="name">The name of the agent (ViType).</param>
    /// <param name="assemblyInstance">The agentAssembly instance.</param>
    /// <param name="type">The type of the agent assembly.</param>
    public ConfigAgentRecord(string name, object assemblyInstance, Type type )
    {
      this.AgentAssemblyInstance = assemblyInstance;
      this.AgentType = type;
      this.AgentName = name;
      this.ReadAutoConfigPriorityFromAgent();
    }

    /// <summary>
    /// CompareTo for this type.
    /// </summary>
    /// <param name="obj">Right side of the compare.</param>
    /// <returns>-1,0,+1 for the ordering.</returns>
    public int CompareTo(object obj)
    {
      ConfigAgentRecord car = obj as ConfigAgentRecord;
      if (car != null)
      {
        // Higher priority sorts first. For example, priorities 5 and 2 give -1 for the record with
        // 5, so it comes before the other in an ascending sort.
        if (this.AutoConfigPriority < car.AutoConfigPriority)
        {
          return 1;
        }
        else if (this.AutoConfigPriority == car.AutoConfigPriority)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }
      // Null and any other type throw ArgumentException rather than sorting first.
      throw new ArgumentException("object is not a ConfigAgentRecord");
    }

    private void ReadAutoConfigPriorityFromAgent()
    {
      int priority = 0;
      try
      {
        System.Reflection.MethodInfo mi;
        // The method is found by name among the agent type's public methods. If it is missing, the
        // priority is 0.
        mi = this.AgentType.GetMethod("GetAutoConfigPriority");
        if (mi != null)
        {
          // A non-int return fails the cast. This and any exception from the call are logged and
          // leave the priority at 0.
          priority = (int)mi.Invoke(this.AgentAssemblyInstance, null);
        }
      }
      catch (Exception e)
      {
        IoLog.Error(e.ToString(), "GetAutoConfigPriority failed" );
      }
      this.AutoConfigPriority = priority;
    }
  }
}
