using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Описание содержимого экземпляра изделия
/// </summary>
public interface IProductInstanceGuiDescriptor : IDataWithInnerEntries
{
    /// <summary>
    ///     Обозначения экземпляра изделия, для которого составлено описание 
    /// </summary>
    string Name { get; }

    /// <summary>
    ///     Экземпляры внутренних (вложенных) изделий экземпляра
    /// </summary>
    ConstantList<IDataCacheEntry<IProductInstanceGuiDescriptor>> InnerProductInstances { get; }

    /// <summary>
    ///     Внутренние (вложенные) семейства экземпляра
    /// </summary>
    ConstantList<IDataCacheEntry<IFamilyGuiDescriptor>> InnerFamilies { get; }

    /// <summary>
    ///     Вид экземпляра изделия
    /// </summary>
    ProductInstanceKind Kind { get; }
}
