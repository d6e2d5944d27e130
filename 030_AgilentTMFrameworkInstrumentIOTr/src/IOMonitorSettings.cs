/*
 * Keeps the IO monitor's window layout, trace behaviour and per-source trace flags, and stores
 * them as an XML settings file. The constructor picks a settings file for the calling program and
 * seeds the source table with defaults. If that file does not exist yet, it writes one from those
 * defaults, then sets a default log path under the user's documents folder. Read overlays whatever
 * values it finds in the file onto the fields, and Save rebuilds the whole document from the
 * current fields. In between, the UI works through the properties; the two column-width arrays and
 * the source table are handed out by reference.
 */
using System.IO;
using System.Xml;
using System;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	using System.Diagnostics;
	/// <summary>
	/// Summary description for IOMonitorSettings.
	/// </summary>
	public class IOMonitorSettings
	{
        /// <summary>
        /// Both UI behaviour flags start false and are saved as attributes of the UIBehavior
        /// element.
        /// </summary>
        private bool m_optimizeSpeed;
        private bool m_confirmClear;

		private string m_settingsFile = string.Empty;

        private int m_width = 800;
		private int m_height = 640;

		private int m_mainListHeight = 350;
		/// <summary>
		/// Eight default widths, one per main list column. Save writes the array length as the
		/// Columns attribute, and Read replaces the array with a new one of that size.
		/// </summary>
		private int[] m_mainListColumnWidths = new int[] { 90, 100, 90, 80, 90, 170, 90, 70 };

		private int m_parmListWidth = 470;
		/// <summary>
		/// Default widths for the four parameter list columns, handled by Save and Read the same
		/// way as the main list widths.
		/// </summary>
		private int[] m_parmListColumnWidths = new int[] { 40, 100, 100, 226 };

		/// <summary>
		/// Rows are seeded by the constructor, updated or extended by Read, and written out by Save
		/// as TraceLayer elements.
		/// </summary>
		private OptionSources m_Sources = new OptionSources();

        private int m_maxDisplayItems = 1000;
        private bool m_addEventsOnFullBuffer = true;
        private int m_parameterBufferSize = 256;

        private string m_logFile = string.Empty;
        private string m_logFileDefault = string.Empty;
        /// <summary>
        /// 1024 * 1024 * 10 = 10,485,760 bytes.
        /// </summary>
        private long m_maxLogFileSize = 1024 * 1024 * 10;

        public IOMonitorSettings(CallingProgram program)
		{
            // The settings folder sits under the common application data folder. It is created
            // here so that the Save call below has a folder to write into.
            string appFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Agilent\Agilent IO Libraries");
            if (!Directory.Exists(appFolder))
            {
                Directory.CreateDirectory(appFolder);
            }
            // Each calling program gets its own settings file and default sources. For IoMonitor
            // only the Agilent VISA row starts with its flags on, while for IoMonitorViewer all
            // four rows start on. Any other value leaves m_settingsFile empty and seeds no rows.
            switch (program)
            {
                case CallingProgram.IoMonitor:
                    m_settingsFile = System.IO.Path.Combine(appFolder, @"IOMonitorSettings.xml");
                    // Arguments are the source key, the display name and five flags. Read fills
                    // the first four flag positions with its trace, trace, view and view values,
                    // and passes false for the fifth.
                    m_Sources.Sources.AddSourcesRow("VisaCom", "VISA-COM", false, false, false, false, false);
                    m_Sources.Sources.AddSourcesRow("Agilent VISA", "Agilent VISA", true, true, true, true, false);
                    m_Sources.Sources.AddSourcesRow("Agilent SICL top", "SICL", false, false, false, false, false);
                                   m_Sources.Sources.AddSourcesRow("Agilent SICL Bottom", "SICL Detail", false, false, false, false, false);
                    break;
                case CallingProgram.IoMonitorViewer:
                    m_settingsFile = System.IO.Path.Combine(appFolder, @"IOMonitorViewerSettings.xml");
                m_Sources.Sources.AddSourcesRow("VisaCom", "VISA-COM", true, true, true, true, false);
                m_Sources.Sources.AddSourcesRow("Agilent VISA", "Agilent VISA", true, true, true, true, false);
                m_Sources.Sources.AddSourcesRow("Agilent SICL top", "SICL", true, true, true, true, false);
                                   m_Sources.Sources.AddSourcesRow("Agilent SICL Bottom", "SICL Detail", true, true, true, true, false);
                break;
            }

            // On first run the file is created from the defaults set above, so later Read calls
            // find every element. This runs before m_logFile is set, which does not change the
            // output because Save always writes an empty log path.
            if (!System.IO.File.Exists(m_settingsFile))
            {
                this.Save(m_settingsFile);
            }
            // Unlike the settings file, the default log goes to a folder under the user's Personal
            // (documents) folder, which is created if missing.
            string logFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Agilent\Agilent IO Libraries\IO Monitor");
            if (!Directory.Exists(logFolder))
            {
                Directory.CreateDirectory(logFolder);
            }
            m_logFile = System.IO.Path.Combine(logFolder, @"IOMonitorLog.xml");
            // The default path is kept so that Read can put it back when m_logFile holds the
            // "Undetermined" marker.
            m_logFileDefault = LogFile;
        }

        public string LogFile
        {
            get
            {
                return m_logFile;
            }
            set
            {
                m_logFile = value;
            }
        }

	    public int MainFormHeight
	    {
	        get
	        {
	            return m_height;
	        }
	        set
	        {
	            m_height = value;
	        }
	    }

	    public int MainFormWidth
	    {
	        get
	        {
	            return m_width;
	        }
	        set
	        {
                m_width = value;
	        }
	    }

	    public int MainListHeight
	    {
	        get
	        {
	            return m_mainListHeight;
	        }
	        set
	        {
	            m_mainListHeight = value;
	        }
	    }

	    /// <summary>
	    /// The getter returns the array itself, not a copy, so changes a caller makes to its
	    /// elements are what Save writes.
	    /// </summary>
	    public int[] MainListColumnWidths
	    {
	        get
	        {
	            return m_mainListColumnWidths;
	        }
	        set
	        {
	            m_mainListColumnWidths = value;
	        }
	    }

	    public int ParameterListWidth
	    {
	        get
	        {
	            return m_parmListWidth;
	        }
	        set
	        {
	            m_parmListWidth = value;
	        }
	    }

	    public int[] ParameterListColumnWidths
	    {
	        get
	        {
	            return m_parmListColumnWidths;
	        }
	        set
	        {
	            m_parmListColumnWidths = value;
	        }
	    }

		/// <summary>
		/// There is no setter; callers change rows of the shared table in place, and Save writes
		/// whatever the table holds.
		/// </summary>
		public OptionSources Sources
		{
			get
			{
				return this.m_Sources;
			}
		}

        public bool AddEventsOnFullBuffer
        {
            get
            {
                return m_addEventsOnFullBuffer;
            }
            set
            {
                m_addEventsOnFullBuffer = value;
            }
        }

        /// <summary>
        /// This is an inverted view of m_addEventsOnFullBuffer rather than a separate setting.
        /// Setting it to true makes AddEventsOnFullBuffer false, and only the underlying field is
        /// saved.
        /// </summary>
        public bool IgnoreEventsOnFullBuffer
        {
            get
            {
                return !m_addEventsOnFullBuffer;
            }
            set
            {
                m_addEventsOnFullBuffer = !value;
            }
        }

        public int MaxDisplayItems
        {
            get
            {
                return m_maxDisplayItems;
            }
            set
            {
                m_maxDisplayItems = value;
            }
        }

        public bool OptimizeSpeed
        {
            get
            {
                return m_optimizeSpeed;
            }
            set
            {
                 m_optimizeSpeed = value;
            }
        }

        public bool ConfirmClear
        {
            get
            {
                return m_confirmClear;
            }
            set
            {
                m_confirmClear = value;
            }
        }

        public int ParameterBufferSize
        {
            get
            {
                return m_parameterBufferSize;
            }
            set
            {
                m_parameterBufferSize = value;
            }
        }

       public long MaxLogFileSize
        {
            get
            {
                return m_maxLogFileSize;
            }
            set
            {
                m_maxLogFileSize = value;
            }
        }

		/// <summary>
		/// Reads the file chosen by the constructor.
		/// </summary>
		public bool Read()
		{
			return this.Read(m_settingsFile);
		}

		/// <summary>
		/// Each section is looked up by element name, and its attributes are matched after
		/// lowercasing, so a file written with "Height" matches the "height" case. Values are
		/// applied to the fields as they are parsed. A parse error outside the column sections
		/// therefore leaves earlier values applied while later ones keep their old values, and Read
		/// returns false. A missing file changes nothing and also returns false.
		/// </summary>
		public bool Read(string fileName)
		{
			// Read the options from the settings file
			bool returnStatus = false;

			if (System.IO.File.Exists(fileName))
			{
				try
				{
					XmlDocument xdoc = new XmlDocument();
					// A null XmlResolver stops Load from resolving external DTDs or entities
					// referenced by the file.
					xdoc.XmlResolver = null;
					xdoc.Load(fileName);

                    // UIBehavior
                    XmlNodeList behaviorEntries = xdoc.GetElementsByTagName("UIBehavior");
                    // GetElementsByTagName matches elements at any depth. If several elements
                    // share a name, they are applied in document order and the last value wins.
                    foreach (XmlElement entry in behaviorEntries)
                    {
                        XmlAttributeCollection sizeAttr = entry.Attributes;
                        foreach (XmlAttribute attr in sizeAttr)
                        {
                            switch (attr.Name.ToLower())
                            {
                                case "optimizespeed":
                                    // bool.Parse accepts "True" or "False" in any letter case,
                                    // which matches what bool.ToString writes in Save. Any other
                                    // text throws and ends Read with false.
                                    this.OptimizeSpeed = bool.Parse(attr.Value);
                                    break;
                                case "confirmclear":
                                    this.ConfirmClear = bool.Parse(attr.Value);
                                    break;
                            }
                        }
                    }

                    // LogInfo
                    behaviorEntries = xdoc.GetElementsByTagName("LogFile");
                    foreach (XmlElement entry in behaviorEntries)
                    {
                        XmlAttributeCollection sizeAttr = entry.Attributes;
                        foreach (XmlAttribute attr in sizeAttr)
                        {
                            switch (attr.Name.ToLower())
                            {
                                case "maxlogfilesize":
                                    // The value is parsed as an int and then widened to the long
                                    // property, so the saved value must fit in an int to be read
                                    // back.
                                    this.MaxLogFileSize = int.Parse(attr.Value);
                                    break;
                            }
                        }
                    }
                              
                    // Find the Window size
                    behaviorEntries = xdoc.GetElementsByTagName("WindowSize");
                    foreach (XmlElement entry in behaviorEntries)
                    {
                        XmlAttributeCollection sizeAttr = entry.Attributes;
                        foreach (XmlAttribute attr in sizeAttr)
                        {
                            switch (attr.Name.ToLower())
                            {
                                case "width":
                                    // Assigning the fields directly has the same effect as the
                                    // properties, whose setters only store the value.
                                    this.m_width = int.Parse(attr.Value);
                                    break;
                                case "height":
                                    this.m_height = int.Parse(attr.Value);
                                    break;
                            }
                        }
                    }

                    // Find Trace Settings
                    behaviorEntries = xdoc.GetElementsByTagName("TraceSettings");
                    // The ContinueAfterEventBufferFull attribute written by Save sets
                    // AddEventsOnFullBuffer, and with it the inverted IgnoreEventsOnFullBuffer.
                    foreach (XmlElement entry in behaviorEntries)
                    {
                        XmlAttributeCollection sizeAttr = entry.Attributes;
                        foreach (XmlAttribute attr in sizeAttr)
                        {
                            switch (attr.Name.ToLower())
                            {
                                case "maxdisplayitems":
                                    this.MaxDisplayItems = int.Parse(attr.Value);
                                    break;
                                case "parambuffersize":
                                    this.ParameterBufferSize = int.Parse(attr.Value);
                                    break;
                                case "continueaftereventbufferfull":
                                    this.AddEventsOnFullBuffer = bool.Parse(attr.Value);
                                    break;
                            }
                        }
                    }

                    // parse trace layers
                    behaviorEntries = xdoc.GetElementsByTagName("TraceLayer");
                    foreach (XmlElement entry in behaviorEntries)
                    {
                        // Both flags default to true when a TraceLayer element omits them.
                        bool trace = true;
                        bool view = true;
                        string name = string.Empty;
                        string display = string.Empty;
                        XmlAttributeCollection sizeAttr = entry.Attributes;
                        foreach (XmlAttribute attr in sizeAttr)
                        {
                          switch (attr.Name.ToLower())
                            {
                              case "traceenabled":
                                    trace = bool.Parse(attr.Value);
                                    break;
                              case "viewenabled":
                                    view = bool.Parse(attr.Value);
                                    break;
                              case "displayname":
                                    display = attr.Value;
                                    break;
                              // Every attribute other than the three named ones is taken as the
                              // source key, which is how the Name attribute written by Save is
                              // read. If an element carries several such attributes, the last one
                              // is used.
                              default:
                                    name = attr.Value;
                                    break;
                            }
                        }
                        // A layer whose key matches a seeded row updates that row, setting the
                        // previous flags equal to the current ones. A key the constructor did not
                        // seed is added as a new row, so Save writes it out again.
                        OptionSources.SourcesRow row = m_Sources.Sources.FindBySource(name);
                        if (row != null)
                        {
                            row.Monitor = trace;
                            row.MonitorPrev = trace;
                            row.Display = view;
                            row.DisplayPrev = view;
                        }
                        else
                        { 
                        m_Sources.Sources.AddSourcesRow(name, display, trace, trace, view, view, false);
                    }
               }

                    // Find main list columns
                    try
                    {
                        // This inner try swallows errors in the column layout, so a bad column
                        // entry does not stop Read from returning true with the other settings
                        // applied.
                        behaviorEntries = xdoc.GetElementsByTagName("MainListView");
                        foreach (XmlElement entry in behaviorEntries)
                        {
                            XmlAttributeCollection sizeAttr = entry.Attributes;
                            int numCols = 0;
                            foreach (XmlAttribute attr in sizeAttr)
                            {
                                switch (attr.Name.ToLower())
                                {
                                    case "columns":
                                        // The Columns count decides whether the stored widths are
                                        // used at all; a count of zero or a missing Columns
                                        // attribute keeps the current array.
                                        numCols = int.Parse(attr.Value);
                                        break;
                                    case "height":
                                        m_mainListHeight = int.Parse(attr.Value);
                                        break;
                                }
                            }
                            if (numCols > 0)
                            {
                               // The array is replaced before any width is read. For example,
                               // Columns="8" gives a new int[8] of zeros, and each Column child
                               // then fills the slot named by its Position.
                               m_mainListColumnWidths = new int[numCols];
                               int colNum = 0;
                               foreach (XmlNode column in entry.ChildNodes)
                                {
                                    sizeAttr = column.Attributes;
                                    foreach (XmlAttribute attr in sizeAttr)
                                    {
                                        switch (attr.Name.ToLower())
                                        {
                                            case "position":
                                                // Position must come before Width within a Column
                                                // element, as Save writes them. A Column with no
                                                // Position writes into the index left by the
                                                // previous Column.
                                                colNum = int.Parse(attr.Value);
                                                break;
                                            case "width":
                                                // A Position outside 0 to numCols-1 throws here and
                                                // is caught above. The new array then keeps zeros
                                                // for any slots not yet filled.
                                                m_mainListColumnWidths[colNum] =
                                                    int.Parse(attr.Value);
                                                break;
                                        }
                                    }
                               }
                            }
                        }
                    }
                    catch
                    { }

                    // Find parm list columns
                    try
                    {
                        behaviorEntries = xdoc.GetElementsByTagName("ParameterListView");
                        foreach (XmlElement entry in behaviorEntries)
                        {
                            XmlAttributeCollection sizeAttr = entry.Attributes;
                            int numCols = 0;
                            foreach (XmlAttribute attr in sizeAttr)
                            {
                                switch (attr.Name.ToLower())
                                {
                                    case "columns":
                                        numCols = int.Parse(attr.Value);
                                        break;
                                    case "width":
                                        // The stored width is taken as is; it was already limited
                                        // to the window width when Save wrote it.
                                        m_parmListWidth = int.Parse(attr.Value);
                                        break;
                                }
                            }
                            if (numCols > 0)
                            {
                                // Same sizing and filling as the main list: the array is rebuilt
                                // from Columns, and each child's Width lands at its Position.
                                m_parmListColumnWidths = new int[numCols];
                                int colNum = 0;
                                foreach (XmlNode column in entry.ChildNodes)
                                {
                                    sizeAttr = column.Attributes;
                                    foreach (XmlAttribute attr in sizeAttr)
                                    {
                                        switch (attr.Name.ToLower())
                                        {
                                            case "position":
                                                colNum = int.Parse(attr.Value);
                                                break;
                                            case "width":
                                                m_parmListColumnWidths[colNum] =
                                                    int.Parse(attr.Value);
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                              
					// Reached only when the file loaded and every section outside the two column
					// blocks parsed without error.
					returnStatus = true;
				}
				catch (Exception)
				{
				}
			}
                    
            // This check runs whether or not the file was read, so the "Undetermined" marker is
            // always replaced with the default log path from the constructor.
            if (m_logFile == "Undetermined")
            {
                m_logFile = m_logFileDefault;
            }
            return returnStatus;
		 }

		public bool Save()
		{
			// Writes to the file chosen by the constructor; the overload that takes a path is
			// private.
			return Save(m_settingsFile);
		} // Save()

		/// <summary>
		/// A new document is built from the current fields each time and overwrites the file.
		/// Nothing from the existing file is kept, so elements this method does not produce are
		/// dropped on the next save.
		/// </summary>
		private bool Save(string fileName)
		{
            try
            {
                XmlDocument xDoc = null;
                XmlNode xNode = null;
                XmlNode nextNode = null;
                XmlAttribute xAttr = null;

                // Create a new xml document
                xDoc = new XmlDocument();
                // IOMonitorSettings is the root element; Read does not check it, because it looks
                // elements up by name only.
                xDoc.LoadXml("<?xml version='1.0' ?><IOMonitorSettings></IOMonitorSettings>");
                XmlNode root = xDoc.DocumentElement;

                // Optimize Speed and Confirm Clear
                xNode = xDoc.CreateNode(XmlNodeType.Element, "UIBehavior", "");
                xAttr = xDoc.CreateAttribute("optimizespeed");
                xAttr.Value = this.m_optimizeSpeed.ToString();
                xNode.Attributes.Append(xAttr);
                xAttr = xDoc.CreateAttribute("confirmclear");
                xAttr.Value = this.m_confirmClear.ToString();
                xNode.Attributes.Append(xAttr);
                root.AppendChild(xNode);

                // Main form size
                xNode = xDoc.CreateNode(XmlNodeType.Element, "WindowSize", "");
                // Attribute names here use capitals, while Read matches them after lowercasing.
                xAttr = xDoc.CreateAttribute("Height");
                xAttr.Value = m_height.ToString();
                xNode.Attributes.Append(xAttr);
                xAttr = xDoc.CreateAttribute("Width");
                xAttr.Value = m_width.ToString();
                xNode.Attributes.Append(xAttr);
                root.AppendChild(xNode);

                // Main list
                XmlNode mainNode = xDoc.CreateNode(XmlNodeType.Element, "MainListView", "");
                xAttr = xDoc.CreateAttribute("Columns");
                // The Columns count is written so that Read can size its array before filling the
                // Column children.
                xAttr.Value = m_mainListColumnWidths.Length.ToString();
                mainNode.Attributes.Append(xAttr);
                xAttr = xDoc.CreateAttribute("Height");
                xAttr.Value = m_mainListHeight.ToString();
                mainNode.Attributes.Append(xAttr);
                root.AppendChild(mainNode);
                for (int i = 0; i < m_mainListColumnWidths.Length; i++)
                {
                    xNode = xDoc.CreateNode(XmlNodeType.Element, "Column", "");
                    xAttr = xDoc.CreateAttribute("Position");
                    // The Position written for each column is its array index, so Read puts every
                    // width back in the same slot.
                    xAttr.Value = i.ToString();
                    xNode.Attributes.Append(xAttr);
                    xAttr = xDoc.CreateAttribute("Width");
                    xAttr.Value = m_mainListColumnWidths[i].ToString();
                    xNode.Attributes.Append(xAttr);
                    mainNode.AppendChild(xNode);
                }

                // Parm list
                nextNode = xDoc.CreateNode(XmlNodeType.Element, "ParameterListView", "");
                xAttr = xDoc.CreateAttribute("Columns");
                xAttr.Value = m_parmListColumnWidths.Length.ToString();
                nextNode.Attributes.Append(xAttr);
                xAttr = xDoc.CreateAttribute("Width");
                // The stored width is limited to the main window width. For example, a window of
                // 800 and a parameter list of 470 saves 470, while a window resized to 400 saves
                // 400.
                int maxWidth = Math.Min(m_width, m_parmListWidth);
                xAttr.Value = maxWidth.ToString();
                nextNode.Attributes.Append(xAttr);
                root.AppendChild(nextNode);
                for (int i = 0; i < m_parmListColumnWidths.Length; i++)
                {
                    xNode = xDoc.CreateNode(XmlNodeType.Element, "Column", "");
                    xAttr = xDoc.CreateAttribute("Position");
                    xAttr.Value = i.ToString();
                    xNode.Attributes.Append(xAttr);
                    xAttr = xDoc.CreateAttribute("Width");
                    xAttr.Value = m_parmListColumnWidths[i].ToString();
                    xNode.Attributes.Append(xAttr);
                    nextNode.AppendChild(xNode);
                }

                // Trace display settings
                xNode = xDoc.CreateNode(XmlNodeType.Element, "TraceSettings", "");
                xAttr = xDoc.CreateAttribute("MaxDisplayItems");
                xAttr.Value = m_maxDisplayItems.ToString();
                xNode.Attributes.Append(xAttr);
                xAttr = xDoc.CreateAttribute("ParamBufferSize");
                xAttr.Value = m_parameterBufferSize.ToString();
                xNode.Attributes.Append(xAttr);
                xAttr = xDoc.CreateAttribute("ContinueAfterEventBufferFull");
                xAttr.Value = m_addEventsOnFullBuffer.ToString();
                xNode.Attributes.Append(xAttr);
                root.AppendChild(xNode);

                // Trace layers
                XmlNode layerNode = xDoc.CreateNode(XmlNodeType.Element, "TraceLayers", "");
                root.AppendChild(layerNode);
                // One TraceLayer is written per table row, in table order. Only the current
                // Monitor and Display flags are saved; Read sets the previous flags equal to them
                // on load.
                foreach (OptionSources.SourcesRow row in m_Sources.Sources)
                {
                    xNode = xDoc.CreateNode(XmlNodeType.Element, "TraceLayer", "");
                    xAttr = xDoc.CreateAttribute("Name");
                    xAttr.Value = row.Source;
                    xNode.Attributes.Append(xAttr);
                    xAttr = xDoc.CreateAttribute("DisplayName");
                    xAttr.Value = row.DisplayName;
                    xNode.Attributes.Append(xAttr);
                    xAttr = xDoc.CreateAttribute("TraceEnabled");
                    xAttr.Value = row.Monitor.ToString();
                    xNode.Attributes.Append(xAttr);
                    xAttr = xDoc.CreateAttribute("ViewEnabled");
                    xAttr.Value = row.Display.ToString();
                    xNode.Attributes.Append(xAttr);
                    layerNode.AppendChild(xNode);
                }

                xNode = xDoc.CreateNode(XmlNodeType.Element, "LogFile", "");
                xAttr = xDoc.CreateAttribute("Path");
                // The path is always written empty, and Read does not read it; the log location
                // comes from the constructor and the LogFile property.
                xAttr.Value = string.Empty;
                xNode.Attributes.Append(xAttr);
                xAttr = xDoc.CreateAttribute("MaxLogFileSize");
                xAttr.Value = m_maxLogFileSize.ToString();
                xNode.Attributes.Append(xAttr);
                root.AppendChild(xNode);

                // Any exception while building or writing the document makes Save return false,
                // and the file on disk is left as it was before this call.
                xDoc.Save(fileName);
            }
            catch (Exception)
            {
                return false;
            }
            return true;

		} // Save(string fileName)

    }

}
