/*
 * Immutable record of a layer's ID, Name and DisplayName, each set once in the constructor.
 */
namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public class SupportedLayer
    {
        string m_ID;
        public string ID
        {
            get
            {             
                 return m_ID;
            }
        }

        string m_Name;
        public string Name
        {
            get
            {                 
                    return m_Name;
            }
        }

        string m_DisplayName;
        public string DisplayName
        {
            get
            {                 
                    return m_DisplayName;
            }
        }
        /// <summary>
        /// VisaSiclUnpacker passes its dictionary key as ID, and its IsSupportedLayer matches
        /// against Name rather than ID.
        /// </summary>
        public SupportedLayer(string ID, string Name, string DisplayName)
        {
            m_ID = ID;
            m_Name = Name;
            m_DisplayName = DisplayName;
        }
    }
}
