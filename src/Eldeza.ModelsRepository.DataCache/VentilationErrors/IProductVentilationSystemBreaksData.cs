/*
 * Per-product list of ventilation system break records, held as a constant list.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.VentilationErrors;

public interface IProductVentilationSystemBreaksData
{
    ConstantList<VentilationSystemBreakData> SystemBreaks { get; }
}
