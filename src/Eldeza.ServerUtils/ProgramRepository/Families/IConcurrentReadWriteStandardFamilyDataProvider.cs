namespace Eldeza.ServerUtils.ProgramRepository.Families;

/// <summary>
/// Поставщик чтения-записи семейств стандартного программного репозитория.
/// </summary>
public interface IConcurrentReadWriteStandardFamilyDataProvider : IConcurrentStandardFamilyDataProvider, IConcurrentReadWriteProgramFamilyProvider;
