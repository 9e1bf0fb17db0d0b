/*
 * Id-based record of a product conflict in which one family has several instances, holding the
 * conflict id and a list of family repository object ids. The product is derived from that list
 * rather than stored.
 */
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Guard;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;

[ExcludeFromCodeCoverage]
public sealed record ProductSingleFamilyMultipleInstancesConflict : IProductFamilyExclusivityViolationConflict, ISingleFamilyMultipleInstancesConflict
{
	public ProductSingleFamilyMultipleInstancesConflict(
		MergeConflictId ConflictId,
		ConstantList<RepositoryObjectId> FamilyIds
	)
	{
		this.ConflictId = ConflictId;
		this.FamilyIds = FamilyIds;
	}

	public MergeConflictId ConflictId {get; init;}

	public ConstantList<RepositoryObjectId> FamilyIds {get; init;}

	/// <summary>
	/// Takes the model id of the first family id on each read, so FamilyIds must be non-empty;
	/// later entries are not consulted.
	/// </summary>
	public ModelId ProductId => FamilyIds[0].ModelId;

	public void Deconstruct(
		out MergeConflictId ConflictId,
		out ConstantList<RepositoryObjectId> FamilyIds
	)
	{
		ConflictId = this.ConflictId;
		FamilyIds = this.FamilyIds;
	}
}
