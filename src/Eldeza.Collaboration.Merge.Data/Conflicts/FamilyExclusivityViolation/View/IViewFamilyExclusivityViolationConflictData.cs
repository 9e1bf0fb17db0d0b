using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;
using Eldeza.Collaboration.Merge.Data.Objects;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;

/// <summary>
/// Данные конфликта нарушения инварианта экслюзивности вида по отношению к именам семейств.
/// </summary>
public interface IViewFamilyExclusivityViolationConflictData : IFamilyExclusivityViolationConflictData
{
	/// <summary>
	/// Вид, к которому применяется инвариант.
	/// </summary>
	public IProductViewData View { get; }
}
