/*
 * Collects instance family handlers in the order WithHandler is called and wraps them in an
 * orchestrator. That call order is the order the orchestrator tries them in, so earlier handlers
 * take priority.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

internal sealed class InstanceFamilyBuildingOrchestratorBuilder
{
    private ConstantList<IInstanceFamilyBuildingHandler>.Builder _handlersBuilder = ConstantList.CreateBuilder<IInstanceFamilyBuildingHandler>();

    public void WithHandler(IInstanceFamilyBuildingHandler handler)
    {
        Guard.ThrowIf.Argument.IsNull(handler);
        _handlersBuilder.Add(handler);
    }

    public InstanceFamilyBuildingOrchestrator Build()
    {
        return new InstanceFamilyBuildingOrchestrator(_handlersBuilder.MoveToConstant());
    }
}
