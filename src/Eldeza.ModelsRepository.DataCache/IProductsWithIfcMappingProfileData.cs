using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Изделия с профилем сопоставления IFC
/// </summary>
public interface IProductsWithIfcMappingProfileData : IDataWithInnerEntries
{
    /// <summary>
    ///     Данные изделий с профилем сопоставления
    /// </summary>
    ConstantList<IfcMappingProfileProductData> Products { get; }
}
