/*
 * Per-product list of ventilation connection bad-root records, one per affected instance.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.VentilationErrors;

public interface IProductVentilationConnectionBadRootData
{
    ConstantList<ProductInstanceVentilationConnectionBadRootData> ProductBadRoots { get; }
}
