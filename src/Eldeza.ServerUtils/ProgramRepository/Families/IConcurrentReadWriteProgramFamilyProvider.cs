using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.ProgramRepository.Families;

/// <summary>
/// Конкурентный чтения-записи поставщик для <see cref="ProgramFamilyData"/>.
/// </summary>
public interface IConcurrentReadWriteProgramFamilyProvider
    : IConcurrentProgramFamilyProvider
{
    /// <summary>
    /// Добавить указанные семейства в коллекцию.
    /// </summary>
    void AddRange(ConstantList<ProgramFamilyData> additionalData);
}
