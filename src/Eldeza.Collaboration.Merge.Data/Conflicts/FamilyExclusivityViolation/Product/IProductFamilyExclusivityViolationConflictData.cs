using Eldeza.Collaboration.Merge.Data.Objects;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;

/// <summary>
/// Данные конфликта нарушения инварианта экслюзивности изделия по отношению к именам семейств.
/// </summary>
public interface IProductFamilyExclusivityViolationConflictData : IFamilyExclusivityViolationConflictData
{
	/// <summary>
	/// Изделие, к которому применяется инвариант.
	/// </summary>
	public IProductData Product { get; }
}
