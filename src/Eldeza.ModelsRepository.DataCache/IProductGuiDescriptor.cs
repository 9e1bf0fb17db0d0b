using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Описание содержимого изделия
/// </summary>
public interface IProductGuiDescriptor : IDataWithInnerEntries
{
    /// <summary>
    ///     Имя описываемого изделия
    /// </summary>
    string? Name { get; }

    /// <summary>
    ///     Состав самого изделия
    /// </summary>
    ConstantList<IDataCacheEntry<IProductInstanceGuiDescriptor>> TopProductInstances { get; }

    /// <summary>
    ///     Семейства фасада изделия 
    /// </summary>
    ConstantList<IDataCacheEntry<IFamilyGuiDescriptor>> Families { get; }
}
