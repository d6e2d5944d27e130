namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// This class is a collection of services that may be used
  /// by connection expert and similar applications.
	/// </summary>
	public class ApplicationServices
	{
    /// <summary>
    /// This constructor initializes all services.
    /// </summary>
		public ApplicationServices()
		{
      // The help wrapper reads its configured path during construction, before settings are
      // initialized.
      m_helpWrapper = new HelpWrapper();
      m_settingsManager = new SettingsManager();
      m_settingsManager.InitializeSettings();
      m_undoStack = new UndoStack();
		}


    /// <summary>
    /// This property returns the help wrapper.
    /// </summary>
    public Agilent.TMFramework.Connectivity.HelpWrapper HelpWrapper
    {
      // Each property returns the single instance created in the constructor. There are no
      // setters, so services cannot be replaced.
      get
      {
        return m_helpWrapper;
      }
    }

    
    /// <summary>
    /// This property returns the settings manager.
    /// </summary>
    public Agilent.TMFramework.Connectivity.SettingsManager SettingsManager
    {
      get
      {
        return m_settingsManager;
      }
    }


    /// <summary>
    /// This property returns the undo stack.
    /// </summary>
    public Agilent.TMFramework.Connectivity.UndoStack UndoStack
    {
      get
      {
        return m_undoStack;
      }
    }

    /// <summary>
    /// This member holds the help wrapper.
    /// </summary>
    private HelpWrapper m_helpWrapper;


    /// <summary>
    /// This member holds the settings manager.
    /// </summary>
    private SettingsManager m_settingsManager;


    /// <summary>
    /// This member holds the undo stack.
    /// </summary>
    private UndoStack m_undoStack;
  }
}
