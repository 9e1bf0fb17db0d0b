using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Constructions;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.Constructions;

/// <summary>
/// Contains information about a construction product that can be inserted at a
/// tree of constructions, with specific information about possible insertions (<see cref="InsertionTargets"/>).
/// </summary>
public sealed class ImportedConstructionRootCandidate
{
	public ImportedConstructionRootCandidate(
		ProductId constructionProduct,
		string name,
		ConstantList<ConstructionInTree> insertionTargets,
		Optional<ImportedConstructionTreeAlignment> alignment
	)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(constructionProduct.IsValid, nameof(constructionProduct));
		Guard.ThrowIf.Argument.IsNull(name, nameof(name));
		Guard.ThrowIf.Argument.IsStructNotInitialized(insertionTargets.IsValid, nameof(insertionTargets));
		// An empty list of insertion targets passes this check, so a candidate may have nowhere to
		// be inserted.
		Guard.ThrowIf.Precondition.Failed(
			AreInsertionsOf(insertionTargets, constructionProduct),
			"Every insertion target must be an insertion of the construction product"
		);
		// Index 0 is taken as the root of the product tree, so the alignment must hold at least
		// one product construction and its first entry must belong to this product.
		Guard.ThrowIf.Precondition.Failed(
			!alignment.HasValue || alignment.Value.ProductConstructions[0].ConstructionProduct == constructionProduct,
			"The alignment must be made on the construction tree of the construction product"
		);
		
		ConstructionProduct = constructionProduct;
		Name = name;
		InsertionTargets = insertionTargets;
		Alignment = alignment;
	}
	
	/// <summary>
	/// The construction product that acts as a root of the imported tree of constructions.
	/// </summary>
	public ProductId ConstructionProduct { get; }
	
	/// <summary>
	/// Returns the name of the construction product.
	/// </summary>
	public string Name { get; }
	
	/// <summary>
	/// Locations where the construction product can be inserted, in the current tree of constructions.
	/// <br/><br/>
	/// Every target is a construction of the construction product.
	/// </summary>
	public ConstantList<ConstructionInTree> InsertionTargets { get; }
	
	/// <summary>
	/// The alignment with the constructions of the construction product, if the construction product <em>could</em>
	/// be aligned in any way.
	/// </summary>
	public Optional<ImportedConstructionTreeAlignment> Alignment { get; }
	
	/// <summary>
	/// Returns true for an empty list, since no target breaks the rule.
	/// </summary>
	private static bool AreInsertionsOf(
		ConstantList<ConstructionInTree> insertionTargets,
		ProductId constructionProduct)
	{
		foreach (var insertionTarget in insertionTargets)
		{
			if (insertionTarget.ConstructionProduct != constructionProduct)
			{
				return false;
			}
		}

		return true;
	}
}
