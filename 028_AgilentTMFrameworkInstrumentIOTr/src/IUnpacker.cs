/*
 * Contract for turning a raw trace event string into an IMessage and for reporting which named
 * layers are handled.
 */
using System.Collections.Generic;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public interface IUnpacker
    {
        SortedDictionary<string, SupportedLayer> SupportedLayers{ get;}
        string TypeName{get;}
        bool IsSupportedLayer(string layerName);
        IMessage UnpackEventData(string esEvent);
    }
}
