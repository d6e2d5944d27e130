using System;
using System.Collections.Generic;
using System.Text;

namespace Agilent.TMFramework.Connectivity {

	/// <summary>
	/// The rest of IocAgent: the summary of duplicate values shown after the persisted
	/// configuration is read.
	/// </summary>
	public partial class IocAgent {

		/// <summary>
		/// Shows one balloon tip naming each SICL interface id, logical unit and GPIB board number
		/// that more than one interface of the model still uses. Nothing is shown when there are none.
		/// </summary>
		private static void ShowDuplicatesInBalloonTip(IocModel iocm) {
			Dictionary<string, List<string>> siclIds = new Dictionary<string, List<string>>();
			Dictionary<string, List<string>> logicalUnits = new Dictionary<string, List<string>>();
			Dictionary<string, List<string>> boardNumbers = new Dictionary<string, List<string>>();
			foreach (IocInterface iface in iocm.GetInterfaces()) {
				AddValue(siclIds, iface.SiclInterfaceId, iface);
				int lu;
				if (int.TryParse(iface.LogicalUnit, out lu) && lu > 0) {
					AddValue(logicalUnits, iface.LogicalUnit, iface);
				}
				IocInterfaceGpib gpib = iface as IocInterfaceGpib;
				if (gpib != null && gpib.Agilent488BoardNumberUsed && gpib.Agilent488BoardNumber > -1) {
					AddValue(boardNumbers, gpib.Agilent488BoardNumber.ToString(), iface);
				}
			}
			StringBuilder message = new StringBuilder();
			AppendDuplicates(message, siclIds, "IocAgent_DuplicateSiclInterfaceIdHeader", "IocAgent_DuplicateSiclInterfaceIdDetail1");
			AppendDuplicates(message, logicalUnits, "IocAgent_DuplicateLogicalUnitHeader", "IocAgent_DuplicateLogicalUnitDetail1");
			AppendDuplicates(message, boardNumbers, "IocAgent_DuplicateBoardNumberHeader", "IocAgent_DuplicateBoardNumberDetail1");
			if (message.Length > 0) {
				IoLog.Message(message.ToString(), "IocAgent.ShowDuplicatesInBalloonTip");
				IocUtility.ShowBalloonTip(message.ToString(), ResMgr.GetString("IocAgent_DuplicateValuesHeader"), WarnLevel.Warning);
			}
		}

		private static void AddValue(Dictionary<string, List<string>> values, string value, IocInterface iface) {
			if (string.IsNullOrEmpty(value)) {
				return;
			}
			string key = value.ToLower();
			if (!values.ContainsKey(key)) {
				values.Add(key, new List<string>());
			}
			values[key].Add(iface.VisaInterfaceId);
		}

		private static void AppendDuplicates(StringBuilder message, Dictionary<string, List<string>> values, string headerKey, string detailKey) {
			foreach (KeyValuePair<string, List<string>> entry in values) {
				if (entry.Value.Count > 1) {
					message.AppendFormat("{0}: {1} ({2})\n{3}\n", ResMgr.GetString(headerKey), entry.Key,
						string.Join(", ", entry.Value.ToArray()), ResMgr.GetString(detailKey));
				}
			}
		}
	}
}
