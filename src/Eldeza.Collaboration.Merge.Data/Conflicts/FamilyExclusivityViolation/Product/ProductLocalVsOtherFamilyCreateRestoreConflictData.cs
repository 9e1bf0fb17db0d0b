/*
 * Loaded-object form of the create-restore conflict, pairing the product and both families with
 * the same boolean flag the id-based record carries. The constructor stores each argument as
 * given.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Guard;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;

[ExcludeFromCodeCoverage]
public sealed record ProductLocalVsOtherFamilyCreateRestoreConflictData :
	IProductFamilyExclusivityViolationConflictData,
	ICreateRestoreFamilyConflictData
{
	public ProductLocalVsOtherFamilyCreateRestoreConflictData(
		IProductData Product,
		IFamilyData LocalFamily,
		IFamilyData OtherFamily,
		bool RestoredUsedInLocal
	)
	{
		this.Product = Product;
		this.LocalFamily = LocalFamily;
		this.OtherFamily = OtherFamily;
		this.RestoredUsedInLocal = RestoredUsedInLocal;
	}

	/// <summary>
	/// Unlike the id-based record, the product is kept as its own object rather than derived from a
	/// family.
	/// </summary>
	public IProductData Product {get; init;}

	public IFamilyData LocalFamily {get; init;}

	public IFamilyData OtherFamily {get; init;}

	public bool RestoredUsedInLocal {get; init;}

	/// <summary>
	/// The flag comes fourth, matching constructor order, so positional deconstruction yields four
	/// values.
	/// </summary>
	public void Deconstruct(
		out IProductData Product,
		out IFamilyData LocalFamily,
		out IFamilyData OtherFamily,
		out bool RestoredUsedInLocal
	)
	{
		Product = this.Product;
		LocalFamily = this.LocalFamily;
		OtherFamily = this.OtherFamily;
		RestoredUsedInLocal = this.RestoredUsedInLocal;
	}
}
