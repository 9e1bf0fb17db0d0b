using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.ProgramRepository.Families;

/// <summary>
/// Представляет собой фабрику для получения описания семейств, которые определены в программе.
/// </summary>
public interface IConcurrentProgramFamilyProvider
{
    /// <summary>
    /// Получить описания семейств, определённых в программе.
    /// </summary>
    ConstantList<ProgramFamilyData> GetFamilies();
}
