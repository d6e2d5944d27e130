/*
 * Keeps at most one unpacker per TypeName, finds the first unpacker that claims a layer, and
 * merges the layers of all unpackers into one sorted dictionary.
 */
using System;
using System.Collections.Generic;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public class UnpackerCollection : System.Collections.CollectionBase
    {
        SortedDictionary<string, SupportedLayer> m_supportedLayers = new SortedDictionary<string, SupportedLayer>();

        public UnpackerCollection()
        {}

        /// <summary>
        /// An unpacker whose TypeName equals one already held is silently ignored, and the earlier
        /// one stays.
        /// </summary>
        public void Add(IUnpacker unpacker)
        {
            bool alreadyExist = false;
            foreach (object obj in this.List)
            {
                IUnpacker uk = (IUnpacker)obj;
                if (uk.TypeName.Equals(unpacker.TypeName))
                    alreadyExist = true;
            }
            if (!alreadyExist)
            {
                this.List.Add(unpacker);
            }
        }

        /// <summary>
        /// Returns the first match in insertion order, or null when no unpacker claims the layer.
        /// </summary>
        public IUnpacker GetUnpackerFor(string layerName)
        {
            foreach (IUnpacker upk in List)
            {
                if (upk.IsSupportedLayer(layerName))
                    return upk;
            }
            return null;
        }

        /// <summary>
        /// Rebuilt on every read into the same dictionary instance, so references returned earlier
        /// change too. Add throws ArgumentException if two unpackers report the same key.
        /// </summary>
        public SortedDictionary<string, SupportedLayer> SupportedLayers
        {
            get
            {
                m_supportedLayers.Clear();
                foreach (IUnpacker upk in List)
                {
                    foreach (KeyValuePair<string, SupportedLayer> p in upk.SupportedLayers)
                    {
                        m_supportedLayers.Add(p.Key, p.Value);
                    }
                }
                return m_supportedLayers;
            }
        }
    }
}
