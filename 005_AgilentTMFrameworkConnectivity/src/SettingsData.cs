using System;
using System.Data;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Typed DataSet behind UserSettings.xml: one Settings table of Name (primary key) and Value.
	/// </summary>
	[Serializable]
	public class SettingsData : DataSet
	{
		private SettingsDataTable m_settings;

		public SettingsData()
		{
			DataSetName = "SettingsData";
			m_settings = new SettingsDataTable();
			Tables.Add(m_settings);
		}

		public SettingsDataTable Settings
		{
			get { return m_settings; }
		}

		public class SettingsDataTable : DataTable
		{
			public SettingsDataTable() : base("Settings")
			{
				DataColumn name = Columns.Add("Name", typeof(string));
				Columns.Add("Value", typeof(string));
				PrimaryKey = new DataColumn[] { name };
			}

			public SettingsRow FindByName(string Name)
			{
				return (SettingsRow)Rows.Find(Name);
			}

			public SettingsRow AddSettingsRow(string Name, string Value)
			{
				SettingsRow row = (SettingsRow)NewRow();
				row["Name"] = Name;
				row.Value = Value;
				Rows.Add(row);
				return row;
			}

			public void RemoveSettingsRow(SettingsRow row)
			{
				Rows.Remove(row);
			}

			protected override Type GetRowType()
			{
				return typeof(SettingsRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new SettingsRow(builder);
			}
		}

		public class SettingsRow : DataRow
		{
			internal SettingsRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string Value
			{
				get { return IsNull("Value") ? string.Empty : (string)this["Value"]; }
				set { this["Value"] = value; }
			}
		}
	}
}
