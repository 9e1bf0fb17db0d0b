using Eldeza.Collaboration.Merge.Data.Objects;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation;

/// <summary>
/// Данные конфликта создания или восстановления семейства, приводящих к нарушению инварианта.
/// </summary>
public interface ICreateRestoreFamilyConflictData : IFamilyExclusivityViolationConflictData
{
	/// <summary>
	/// Семейство из нарушающей пары, изменения которого попали в локальный репозиторий.
	/// </summary>
	public IFamilyData LocalFamily { get; }

	/// <summary>
	/// Семейство из нарушающей пары, изменения которого попали в удаленный репозиторий.
	/// </summary>
	public IFamilyData OtherFamily { get; }

	/// <summary>
	/// Значение, показывающее, используется ли семейство из <see cref="LocalFamily"/>.
	/// </summary>
	public bool RestoredUsedInLocal { get; }
}
