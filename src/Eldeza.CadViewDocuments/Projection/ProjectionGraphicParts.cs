using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelRepository.CommonFamilyHelpers;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>Составная часть графики чертежа проекции части модели.</summary>
public sealed record ProjectionGraphicParts(ConstantList<ShellEntitiesInfo> Meshes, int TotalMeshCount)
{
    /// <summary>Пустая моделируемая графика.</summary>
    public static readonly ProjectionGraphicParts Empty = new(ConstantList<ShellEntitiesInfo>.Empty, 0);
}
