/*
 * Id-based record of a product conflict where one family is created and another restored, keeping
 * both family ids plus a boolean flag. It implements the create-restore interface instead of the
 * local-vs-other one, and its value equality covers all four stored properties.
 */
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Guard;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;

[ExcludeFromCodeCoverage]
public sealed record ProductLocalVsOtherFamilyCreateRestoreConflict : IProductFamilyExclusivityViolationConflict, ICreateRestoreFamilyConflict
{
	public ProductLocalVsOtherFamilyCreateRestoreConflict(
		MergeConflictId ConflictId,
		RepositoryObjectId LocalFamilyId,
		RepositoryObjectId OtherFamilyId,
		bool RestoredUsedInLocal
	)
	{
		this.ConflictId = ConflictId;
		this.LocalFamilyId = LocalFamilyId;
		this.OtherFamilyId = OtherFamilyId;
		this.RestoredUsedInLocal = RestoredUsedInLocal;
	}

	public MergeConflictId ConflictId {get; init;}

	public RepositoryObjectId LocalFamilyId {get; init;}

	public RepositoryObjectId OtherFamilyId {get; init;}

	/// <summary>
	/// Passed through unchanged; it takes part in equality and deconstruction, so two conflicts
	/// differing only in this flag are not equal.
	/// </summary>
	public bool RestoredUsedInLocal {get; init;}

	/// <summary>
	/// Read from LocalFamilyId, never OtherFamilyId, on each access.
	/// </summary>
	public ModelId ProductId => LocalFamilyId.ModelId;

	public void Deconstruct(
		out MergeConflictId ConflictId,
		out RepositoryObjectId LocalFamilyId,
		out RepositoryObjectId OtherFamilyId,
		out bool RestoredUsedInLocal
	)
	{
		ConflictId = this.ConflictId;
		LocalFamilyId = this.LocalFamilyId;
		OtherFamilyId = this.OtherFamilyId;
		RestoredUsedInLocal = this.RestoredUsedInLocal;
	}
}
