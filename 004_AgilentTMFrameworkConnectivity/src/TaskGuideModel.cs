/*
 * Holds what the task guide shows now: the selected element, the name of the current page context,
 * and a table of data keyed by state. The element and the context name are kept consistent:
 * setting the element sets the context from it, and setting the context name drops the element.
 * The view owns one model, and the controller reads and writes it through the view.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml.Schema;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.IoConfiguration;
using Agilent.TMFramework.InternalUtils.WinForms;

namespace Agilent.TMFramework.Connectivity
{
    public class TaskGuideModel
    {
        /// <summary>
        /// Non-generic Hashtable with string keys and untyped values; the methods below refuse null
        /// keys.
        /// </summary>
        private Hashtable m_stateData;

        private IocElement m_element;
        private String m_currentContext = String.Empty;


        /// <summary>
        /// currently no work is required here, so that the designer can be used.
        /// </summary>
        public TaskGuideModel()
        {
            this.m_stateData = new Hashtable();
            // initialization
            this.m_currentContext = String.Empty;
        }

        public TaskGuideModel(Stream schema, Stream data)
        {
            this.m_stateData = new Hashtable();
            // initialization
            this.m_currentContext = String.Empty;
        }

        void schemaValidationEventHandler(object sender, ValidationEventArgs e)
        {
            String msg = "Validation failure reading the GuideDefinition schema!";
            IoLog.Error( msg, "TaskGuideModel.schemaValidationEventHandler");
        }

        void rdr_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            String msg = e.Message;
            IoLog.Error(msg, "TaskGuideModel.rdr_ValidationEventHandler");
        }

        #region Context Accessors

        public String CurrentContextName
        {
            get
            {
                return this.m_currentContext;
            }

            set
            {
                this.m_currentContext = value;
                // Clears the element, since a bare name has no element behind it; the view's
                // LoadPage handler then adds no element pages.
                m_element = null;
            }
        }

        public IocElement Element
        {
            get
            {
                return this.m_element; 
            }
            set 
            { 
                m_element = value;
                // value must not be null, since its TaskGuideStateName is read.
                m_currentContext = value.TaskGuideStateName;
            }
        }

        #endregion

        #region StateData

        /// <summary>
        /// Create and store task guide state dependent data.
        /// </summary>
        /// <param name="key">State key</param>
        /// <param name="data">task guide data</param>
        public void SetStateData(String key, object data)
        {
            // Hashtable throws on a null key, so a null key is silently ignored.
            if (key == null)
            {
                return;
            }

            // The indexer adds a new key or overwrites the old value; null data is stored as a
            // null value.
            this.m_stateData[key] = data;
        }

        /// <summary>
        /// Retrieve state dependent data.
        /// </summary>
        /// <param name="key">State key</param>
        /// <returns>task guide data</returns>
        public object GetStateData(String key)
        {
            if (key == null)
            {
                return null;
            }

            // A key never set returns null, the same as a key set to null.
            return this.m_stateData[key];
        }

        /// <summary>
        /// Clear all state data
        /// </summary>
        public void ClearStateData()
        {
            this.m_stateData.Clear();
        }


        #endregion
    }
}
