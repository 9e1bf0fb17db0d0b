/*
 * Records a product-level conflict in which one family is created locally and another on the other
 * side, stored as repository object ids. The product is not stored but derived from the local
 * family id. As a sealed record it compares by value, and Deconstruct allows positional unpacking.
 */
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Guard;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;

[ExcludeFromCodeCoverage]
public sealed record ProductLocalVsOtherFamilyCreateCreateConflict : IProductFamilyExclusivityViolationConflict, ILocalVsOtherFamilyConflict
{
	public ProductLocalVsOtherFamilyCreateCreateConflict(
		MergeConflictId ConflictId,
		RepositoryObjectId LocalFamilyId,
		RepositoryObjectId OtherFamilyId
	)
	{
		this.ConflictId = ConflictId;
		this.LocalFamilyId = LocalFamilyId;
		this.OtherFamilyId = OtherFamilyId;
	}

	public MergeConflictId ConflictId {get; init;}

	public RepositoryObjectId LocalFamilyId {get; init;}

	public RepositoryObjectId OtherFamilyId {get; init;}

	/// <summary>
	/// Computed from LocalFamilyId on every read, so a with-expression that replaces LocalFamilyId
	/// also changes the product.
	/// </summary>
	public ModelId ProductId => LocalFamilyId.ModelId;

	public void Deconstruct(
		out MergeConflictId ConflictId,
		out RepositoryObjectId LocalFamilyId,
		out RepositoryObjectId OtherFamilyId
	)
	{
		ConflictId = this.ConflictId;
		LocalFamilyId = this.LocalFamilyId;
		OtherFamilyId = this.OtherFamilyId;
	}
}
