/*
 * Request to reset the layer of a set of product instances in one view, carried as an immutable
 * command with EmptyOutput.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Events.Layers;

public sealed class ResetProductInstancesLayerCommand : IRepositoryCommand<EmptyOutput>
{
    public ResetProductInstancesLayerCommand(ViewId viewId, ConstantList<ProductInstanceId> productInstanceIds)
    {
        // Only the id list is validated, through its IsValid flag; the view id is stored as given.
        ThrowIf.Argument.IsStructNotInitialized(productInstanceIds.IsValid);
        
        ViewId = viewId;
        ProductInstanceIds = productInstanceIds;
    }

    public ViewId ViewId { get; }
    
    public ConstantList<ProductInstanceId> ProductInstanceIds { get; }
    
    public string Name
    {
        get { return Strings.ResetProductInstancesLayer; }
    }
}
