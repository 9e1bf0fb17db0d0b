using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation;

/// <summary>
/// Конфликт создания или восстановления семейства, приводящих к нарушению инварианта.
/// </summary>
public interface ILocalVsOtherFamilyConflict : IFamilyExclusivityViolationConflict
{
	/// <summary>
	/// Идентификатор некоторого семейства из нарушающей пары, изменения которого попали в локальный репозиторий.
	/// </summary>
	public RepositoryObjectId LocalFamilyId { get; }

	/// <summary>
	/// Идентификатор некоторого семейства из нарушающей пары, изменения которого попали в удаленный репозиторий.
	/// </summary>
	public RepositoryObjectId OtherFamilyId { get; }
}
