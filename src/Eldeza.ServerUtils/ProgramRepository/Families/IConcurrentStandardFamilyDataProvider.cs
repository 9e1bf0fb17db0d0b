namespace Eldeza.ServerUtils.ProgramRepository.Families;

/// <summary>
/// Поставщик семейств стандартного программного репозитория.
/// </summary>
public interface IConcurrentStandardFamilyDataProvider : IConcurrentProgramFamilyProvider;
