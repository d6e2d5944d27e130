// Stand-in for the IVI configuration store COM interop (Ivi.ConfigServer.Interop): the store
// object, its hardware-asset collection and the asset's IO resource descriptor, read from the
// store's XML file.
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Ivi.ConfigServer.Interop
{
	public class IviHardwareAsset
	{
		public string Name { get; set; }
		public string IOResourceDescriptor { get; set; }
	}

	public class IviHardwareAssetCollection : IEnumerable
	{
		private readonly List<IviHardwareAsset> m_assets = new List<IviHardwareAsset>();

		public int Count { get { return m_assets.Count; } }

		internal void Add(IviHardwareAsset asset)
		{
			m_assets.Add(asset);
		}

		public IEnumerator GetEnumerator()
		{
			return m_assets.GetEnumerator();
		}
	}

	public class IviConfigStoreClass
	{
		private IviHardwareAssetCollection m_hardwareAssets = new IviHardwareAssetCollection();

		/// <summary>The store this process was told to use; empty when none.</summary>
		public string ProcessDefaultLocation { get; set; } = string.Empty;

		/// <summary>The machine's master store; empty when none is registered.</summary>
		public string MasterLocation { get; set; } = string.Empty;

		public IviHardwareAssetCollection HardwareAssets { get { return m_hardwareAssets; } }

		/// <summary>
		/// Reads the store file: each IviHardwareAsset element with its Name and
		/// IOResourceDescriptor children. Throws when the file can't be read.
		/// </summary>
		public void Deserialize(string location)
		{
			XmlDocument document = new XmlDocument();
			document.Load(location);
			IviHardwareAssetCollection assets = new IviHardwareAssetCollection();
			foreach (XmlElement element in document.GetElementsByTagName("IviHardwareAsset"))
			{
				IviHardwareAsset asset = new IviHardwareAsset();
				XmlNode name = element["Name"];
				XmlNode descriptor = element["IOResourceDescriptor"];
				asset.Name = name == null ? string.Empty : name.InnerText.Trim();
				asset.IOResourceDescriptor = descriptor == null ? string.Empty : descriptor.InnerText.Trim();
				assets.Add(asset);
			}
			m_hardwareAssets = assets;
		}
	}
}
