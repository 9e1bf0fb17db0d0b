/*
 * Loaded-object form of the create-create conflict, holding the product and both families as data
 * interfaces rather than ids. The properties are init-only, so changed copies go through
 * with-expressions.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Guard;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;

[ExcludeFromCodeCoverage]
public sealed record ProductLocalVsOtherFamilyCreateCreateConflictData :
	IProductFamilyExclusivityViolationConflictData,
	ILocalVsOtherFamilyConflictData
{
	public ProductLocalVsOtherFamilyCreateCreateConflictData(
		IProductData Product,
		IFamilyData LocalFamily,
		IFamilyData OtherFamily
	)
	{
		this.Product = Product;
		this.LocalFamily = LocalFamily;
		this.OtherFamily = OtherFamily;
	}

	public IProductData Product {get; init;}

	public IFamilyData LocalFamily {get; init;}

	public IFamilyData OtherFamily {get; init;}

	/// <summary>
	/// Out parameters follow constructor order, so `var (product, local, other) = data` mirrors
	/// construction.
	/// </summary>
	public void Deconstruct(
		out IProductData Product,
		out IFamilyData LocalFamily,
		out IFamilyData OtherFamily
	)
	{
		Product = this.Product;
		LocalFamily = this.LocalFamily;
		OtherFamily = this.OtherFamily;
	}
}
