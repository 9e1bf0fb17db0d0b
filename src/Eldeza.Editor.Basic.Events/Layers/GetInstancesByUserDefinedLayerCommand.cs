/*
 * Query command asking for the product instances placed on a named user-defined layer in one view,
 * returned as a ConstantList of ProductInstanceId.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Events.Layers;

public sealed class GetInstancesByUserDefinedLayerCommand : IRepositoryCommand<ConstantList<ProductInstanceId>>
{
    public GetInstancesByUserDefinedLayerCommand(ViewId viewId, string layerName, bool onlyNestedInstances)
    {
        // Only the layer name is guarded; the view id and the nested-instances flag are stored as
        // given.
        ThrowIf.Argument.IsNull(layerName);

        ViewId = viewId;
        LayerName = layerName;
        OnlyNestedInstances = onlyNestedInstances;
    }
    
    public string Name
    {
        get { return Strings.GetInstancesByUserDefinedLayerCommand; }
    }
    
    public ViewId ViewId { get; }
    
    public string LayerName { get; }
    
    public bool OnlyNestedInstances { get; }
}
