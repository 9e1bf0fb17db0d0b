/*
 * Hands an instance family to the first handler in a fixed, ordered list that accepts it. Handlers
 * are tried in list order, and the loop stops at the first TryHandle that returns true. When no
 * handler accepts, or the list is empty, the call ends with no effect and no error.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

internal sealed class InstanceFamilyBuildingOrchestrator : IInstanceFamilyBuilder
{
    private readonly ConstantList<IInstanceFamilyBuildingHandler> _handlers;
    
    public InstanceFamilyBuildingOrchestrator
    (
        ConstantList<IInstanceFamilyBuildingHandler> handlers
    )
    {
        // A default ConstantList struct that was never built is rejected here, so the loop below
        // never runs over an uninitialised list.
        Guard.ThrowIf.Argument.IsStructNotInitialized(handlers.IsValid, nameof(handlers));

        _handlers = handlers;
    }

    public void BuildAndAddInstanceFamily(InstanceFamilyBuildingContext context, IReadOnlyFamily family)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(family);

        foreach (IInstanceFamilyBuildingHandler handler in _handlers)
        {
            if (handler.TryHandle(context, family))
            {
                break;
            }
        }
    }
}
