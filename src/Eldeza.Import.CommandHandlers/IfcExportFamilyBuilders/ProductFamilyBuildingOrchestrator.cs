/*
 * Hands a product family to the first accepting handler in an ordered list, together with the type
 * builder and the accumulator that collects built type properties. The loop stops at the first
 * TryHandle that returns true. If no handler accepts, nothing is built and no error is raised.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

internal sealed class ProductFamilyBuildingOrchestrator : IProductFamilyBuilder
{
    private readonly ConstantList<IProductFamilyBuildingHandler> _handlers;
    
    public ProductFamilyBuildingOrchestrator
    (
        ConstantList<IProductFamilyBuildingHandler> handlers
    )
    {
        // A default ConstantList struct that was never built is rejected, so the loop below always
        // has a real list.
        Guard.ThrowIf.Argument.IsStructNotInitialized(handlers.IsValid, nameof(handlers));

        _handlers = handlers;
    }

    public void BuildAndAddProductFamily
    (
        ObjectTypeDataTransferObjectBuilder builder, 
        IReadOnlyProduct product, 
        ReadOnlyProductFamily family, 
        ProfilePass.TypePropertiesAccumulator typePropertiesAccumulator
    )
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(typePropertiesAccumulator);

        // Once a handler accepts, later handlers are never called, so list order decides which
        // handler builds the family.
        foreach (IProductFamilyBuildingHandler handler in _handlers)
        {
            if (handler.TryHandle(product, family, builder, typePropertiesAccumulator))
            {
                break;
            }
        }
    }
}
