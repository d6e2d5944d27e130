/*
 * Unpacker for four fixed layers, registered in the constructor under their key strings, that
 * hands each event string to VisaSiclMessage.Create.
 */
using System.Collections.Generic;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public class VisaSiclUnpacker : IUnpacker
    {
        SortedDictionary<string, SupportedLayer> m_supportedLayers = new SortedDictionary<string, SupportedLayer>();

        /// <summary>
        /// Public, writable fields, but the dictionary is keyed with their values at construction,
        /// so changing them later does not rekey it.
        /// </summary>
        public string visaCom = "VisaCom";
        public string visa	= "Agilent VISA";
        public string siclTop	= "Agilent SICL top";
        public string siclBottom = "Agilent SICL Bottom";

        public VisaSiclUnpacker()
        {
            m_supportedLayers.Add(visaCom,new SupportedLayer(visaCom,"VisaCom","VISA-COM"));
            m_supportedLayers.Add(visa,new SupportedLayer(visa,"Agilent VISA","Agilent VISA"));
            m_supportedLayers.Add(siclTop,new SupportedLayer(siclTop,"Agilent SICL top","SICL"));
            m_supportedLayers.Add(siclBottom,new SupportedLayer(siclBottom,"Agilent SICL Bottom","SICL Detail"));
        }
        
        public SortedDictionary<string, SupportedLayer> SupportedLayers
        {
            get
            {
                return m_supportedLayers;
            }
        }

        /// <summary>
        /// Constant value that UnpackerCollection.Add compares to refuse a second unpacker of this
        /// type.
        /// </summary>
        public string TypeName 
        { 
            get
            {
                return "Agilent-VISA-SICL";
            } 
        }

        /// <summary>
        /// Compares against each layer's Name, not its key or DisplayName. For example, "SICL" is
        /// not supported even though it is the display name of the SICL top layer, while "Agilent
        /// SICL top" is supported.
        /// </summary>
        public bool IsSupportedLayer(string layerName)
        {
            foreach (KeyValuePair<string, SupportedLayer> layer in m_supportedLayers)
            {
                if (layer.Value.Name == layerName)
                    return true;
            }
            return false;
        }

        public IMessage UnpackEventData(string esEvent)
        {
            return VisaSiclMessage.Create(esEvent);
        }
    }
}
