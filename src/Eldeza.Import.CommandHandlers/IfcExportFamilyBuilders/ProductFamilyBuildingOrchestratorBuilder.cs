/*
 * Collects product family handlers in the order WithHandler is called and wraps them in an
 * orchestrator. That order becomes the order in which handlers are tried, so earlier ones take
 * priority.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

internal sealed class ProductFamilyBuildingOrchestratorBuilder
{
    private ConstantList<IProductFamilyBuildingHandler>.Builder _handlersBuilder = ConstantList.CreateBuilder<IProductFamilyBuildingHandler>();

    public void WithHandler(IProductFamilyBuildingHandler handler)
    {
        Guard.ThrowIf.Argument.IsNull(handler);
        _handlersBuilder.Add(handler);
    }

    public ProductFamilyBuildingOrchestrator Build()
    {
        return new ProductFamilyBuildingOrchestrator(_handlersBuilder.MoveToConstant());
    }
}
