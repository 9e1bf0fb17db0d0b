using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Шаблонные изделия
/// </summary>
public interface ITemplateProductsData
{
    /// <summary> Шаблонные изделия конкретного типа. </summary>
    ConstantList<IProgramProductData> Products { get; }
}
