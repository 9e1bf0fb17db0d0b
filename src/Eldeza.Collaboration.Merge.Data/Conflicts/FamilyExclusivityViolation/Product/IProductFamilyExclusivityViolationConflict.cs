using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;

/// <summary>
/// Конфликт нарушения инварианта экслюзивности изделия по отношению к именам семейств.
/// </summary>
public interface IProductFamilyExclusivityViolationConflict : IFamilyExclusivityViolationConflict
{
	/// <summary>
	/// Идентификатор изделия, к которому применяется инвариант.
	/// </summary>
	public ModelId ProductId { get; }
}
