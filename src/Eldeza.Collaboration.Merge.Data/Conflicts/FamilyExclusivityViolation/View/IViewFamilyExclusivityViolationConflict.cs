using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;

/// <summary>
/// Конфликт нарушения инварианта экслюзивности вида по отношению к именам семейств.
/// </summary>
public interface IViewFamilyExclusivityViolationConflict : IFamilyExclusivityViolationConflict
{
	/// <summary>
	/// Идентификатор вида, к которому применяется инвариант.
	/// </summary>
	public ViewId ViewId { get; }
}
