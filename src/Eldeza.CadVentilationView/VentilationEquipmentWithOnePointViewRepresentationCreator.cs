/*
 * Base for creators of single-point equipment representations. At construction it asks the factory
 * once for a tessellator with 20 horizontal and 20 vertical lines. It then exposes that
 * tessellator, so every representation a derived creator builds shares the single instance.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadVentilationView;

internal abstract class VentilationEquipmentWithOnePointViewRepresentationCreator<T> : RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<T>> where T : class, IDrawable
{
    private const int HorizontalLines = 20;
    private const int VerticalLines = 20;

    protected VentilationEquipmentWithOnePointViewRepresentationCreator(IConcurrentSphereTessellatorFactory sphereTessellatorFactory)
    {
        Guard.ThrowIf.Argument.IsNull(sphereTessellatorFactory);

        SphereTessellator = sphereTessellatorFactory.Create(HorizontalLines, VerticalLines);
    }

    protected ISphereTessellator SphereTessellator { get; }
}
