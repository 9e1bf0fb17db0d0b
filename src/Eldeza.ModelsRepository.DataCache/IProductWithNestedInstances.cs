using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Изделие с вложенными экземплярами
/// </summary>
public interface IProductWithNestedInstances : IDataWithInnerEntries
{
    /// <summary>
    ///     Вложенные экземпляры изделия
    /// </summary>
    ConstantList<IDataCacheEntry<IInstanceWithEveryFamily>> NestedInstances { get; }
}
