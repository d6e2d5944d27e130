/*
 * Holds four read-only strings, AvailableLayer, TopicPrefix, TopicSuffix and FilePath, that are
 * set once in the constructor and never combined here.
 */
namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public class ContextHelpItem
    {
        private string m_helpAvailableLayer;
        private string m_helpTopicPrefix;
        private string m_helpTopicSuffix;
        private string m_helpFilePath;

        public string AvailableLayer
        {
            get { return m_helpAvailableLayer; }
        }

        public string TopicPrefix
        {
            get { return m_helpTopicPrefix; }
        }

        public string TopicSuffix
        {
            get { return m_helpTopicSuffix; }
        }

        public string FilePath
        {
            get { return m_helpFilePath; }
        }

        /// <summary>
        /// Arguments are stored exactly as given, with no null or empty checks.
        /// </summary>
        public ContextHelpItem(string helpAvailableLayer, string helpTopicPrefix, string helpTopicSuffix, string helpFilePath)
        {
            m_helpAvailableLayer = helpAvailableLayer;
            m_helpTopicPrefix = helpTopicPrefix;
            m_helpTopicSuffix = helpTopicSuffix;
            m_helpFilePath = helpFilePath;
        }
    }
}
