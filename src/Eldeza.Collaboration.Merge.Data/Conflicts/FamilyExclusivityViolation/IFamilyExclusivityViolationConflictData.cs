namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation;

/// <summary>
/// Данные конфликта нарушения инварианта эксклюзивности семейств.
/// </summary>
public interface IFamilyExclusivityViolationConflictData : IMergeConflictData
{
}
