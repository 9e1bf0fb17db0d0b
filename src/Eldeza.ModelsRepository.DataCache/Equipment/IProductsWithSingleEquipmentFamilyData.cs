using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Equipment;

/// <summary>
///     Организация оборудования, изделия, у которых в качестве семейства входит только компоновщик
/// </summary>
public interface IProductsWithSingleEquipmentFamilyData
{
    /// <summary>
    ///     Компоновщики, соответствующие изделиям
    /// </summary>
    ConstantDictionary<RepositoryObjectId, IEquipment> EquipmentByProduct { get; }
}
