namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation;

/// <summary>
/// Конфликт нарушения инварианта эксклюзивности семейств.
/// </summary>
public interface IFamilyExclusivityViolationConflict : IMergeConflict, IInvariantViolation
{
}
