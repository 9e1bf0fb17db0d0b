/*
 * Event data recording that one product instance is assigned to a named layer in a view;
 * SetProductInstancesLayerCommand carries a list of them.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Events.Layers;

public sealed class ProductInstanceLayerChangedEventArgs : EventArgs
{
    public ProductInstanceLayerChangedEventArgs(ProductInstanceId productInstanceId, ViewId viewId, string layerName)
    {
        // The layer name is checked before the instance id's IsValid flag, so a call failing both
        // checks is rejected on the name.
        ThrowIf.Argument.IsNull(layerName);
        ThrowIf.Argument.IsStructNotInitialized(productInstanceId.IsValid);
        
        ProductInstanceId = productInstanceId;
        ViewId = viewId;
        LayerName = layerName;
    }

    public ProductInstanceId ProductInstanceId { get; }
    
    public ViewId ViewId { get; }
    
    public string LayerName { get; }
}
