using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation;

/// <summary>
///     Нарушения эксклюзивности семейств в изделии
/// </summary>
public interface IProjectFamilyExclusivityViolationData
{
    /// <summary>
    ///     Экземпляры изделий с нарушениями эксклюзивности семейств
    /// </summary>
    ConstantDictionary<InstanceId, ConstantSet<FamilyFacadeId>> ExclusivityViolations { get; }
}
