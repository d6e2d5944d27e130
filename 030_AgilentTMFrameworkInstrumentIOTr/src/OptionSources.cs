using System;
using System.Collections;
using System.Data;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Which programs the settings belong to; each keeps its own settings file and default
    /// sources.
    /// </summary>
    public enum CallingProgram
    {
        IoMonitor,
        IoMonitorViewer,
    }

    /// <summary>
    /// The trace sources (layers) of the settings: one Sources row per source, keyed by its name,
    /// with whether it is monitored and displayed. The Prev columns hold the values before the
    /// Options dialog changed them.
    /// </summary>
    public class OptionSources : DataSet
    {
        private SourcesDataTable m_sources;

        public OptionSources()
        {
            DataSetName = "OptionSources";
            m_sources = new SourcesDataTable();
            Tables.Add(m_sources);
        }

        public SourcesDataTable Sources
        {
            get { return m_sources; }
        }

        public class SourcesDataTable : DataTable, IEnumerable
        {
            public SourcesDataTable()
                : base("Sources")
            {
                DataColumn source = Columns.Add("Source", typeof(string));
                Columns.Add("DisplayName", typeof(string));
                Columns.Add("Monitor", typeof(bool));
                Columns.Add("MonitorPrev", typeof(bool));
                Columns.Add("Display", typeof(bool));
                Columns.Add("DisplayPrev", typeof(bool));
                Columns.Add("Changed", typeof(bool));
                PrimaryKey = new DataColumn[] { source };
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public SourcesRow this[int index]
            {
                get { return (SourcesRow)Rows[index]; }
            }

            public SourcesRow AddSourcesRow(string source, string displayName, bool monitor, bool monitorPrev, bool display, bool displayPrev, bool changed)
            {
                SourcesRow row = (SourcesRow)NewRow();
                row.ItemArray = new object[] { source, displayName, monitor, monitorPrev, display, displayPrev, changed };
                Rows.Add(row);
                return row;
            }

            /// <summary>The row of the source, or null.</summary>
            public SourcesRow FindBySource(string source)
            {
                return (SourcesRow)Rows.Find(source);
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(SourcesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SourcesRow(builder);
            }
        }

        public class SourcesRow : DataRow
        {
            internal SourcesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Source { get { return (string)this["Source"]; } set { this["Source"] = value; } }
            public string DisplayName { get { return (string)this["DisplayName"]; } set { this["DisplayName"] = value; } }
            public bool Monitor { get { return (bool)this["Monitor"]; } set { this["Monitor"] = value; } }
            public bool MonitorPrev { get { return (bool)this["MonitorPrev"]; } set { this["MonitorPrev"] = value; } }
            public bool Display { get { return (bool)this["Display"]; } set { this["Display"] = value; } }
            public bool DisplayPrev { get { return (bool)this["DisplayPrev"]; } set { this["DisplayPrev"] = value; } }
            public bool Changed { get { return (bool)this["Changed"]; } set { this["Changed"] = value; } }
        }
    }
}
