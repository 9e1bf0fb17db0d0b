using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Порядок свойств семейств
/// </summary>
public interface IPropertiesOrderData
{
    /// <summary>
    ///     Порядок свойств по фасадам семейств
    /// </summary>
    ConstantDictionary<FamilyFacadeId, IReadOnlyDictionary<DataValueFieldId, int>> FamiliesPropertiesOrder { get; }
}
