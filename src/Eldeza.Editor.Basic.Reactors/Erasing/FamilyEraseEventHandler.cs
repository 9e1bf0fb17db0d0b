/*
 * Erases families named by erase events and sorts each failure into a shared error set. Families
 * with a non-empty context or a construction description are non-editable, and ones that cannot be
 * removed are non-existing. How a family is removed depends on its owner: a product removes it
 * directly, a view runs pre-erase handlers first unless the family is a leader, and any other
 * owner fails.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.Editor.Basic.Reactors.Erasing;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

[ObjectEraseEventHandler]
internal sealed class FamilyEraseEventHandler : ObjectEraseEventHandler<EraseFamilyEventArgs>
{
	private readonly IReadOnlyList<IConcurrentFamilyPreEraseHandler> _preEraseHandlers;

	public FamilyEraseEventHandler(IReadOnlyList<IConcurrentFamilyPreEraseHandler> preEraseHandlers)
	{
		Guard.ThrowIf.Argument.IsNull(preEraseHandlers);

		_preEraseHandlers = preEraseHandlers;
	}

	public override void Handle(
		IEnumerable<EraseFamilyEventArgs> eraseEventArgs,
		RepositoryWriteAccess writeAccess,
		HashSet<EraseError> eraseErrors)
	{
		Guard.ThrowIf.Argument.IsNull(eraseEventArgs);
		Guard.ThrowIf.Argument.IsNull(eraseErrors);

		foreach (var eraseEventArg in eraseEventArgs)
		{
			var familyId = eraseEventArg.FamilyId;

			// A family absent from the repository is not a construction family, so it falls
			// through to removal, which fails and reports NonExistingObject.
			if (!familyId.IsContextEmpty || IsConstructionFamilyId(writeAccess, familyId))
			{
				eraseErrors.Add(EraseError.NonEditableObject);
			}
			else if (!TryRemoveFamily(writeAccess, familyId))
			{
				eraseErrors.Add(EraseError.NonExistingObject);
			}
		}
	}

	private static bool IsConstructionFamilyId(RepositoryWriteAccess connection, FamilyId familyId) =>
		connection.TryGetFamily(familyId, out var family) && family.FamilyDescription.IsConstructionFamily();

	private bool TryRemoveFamily(RepositoryWriteAccess connection, FamilyId familyId) =>
		connection.TryGetFamilyOwner(familyId, out var owner)
		&& owner.GetResultFrom
		(
			product => product.TryRemoveFamily(familyId.DataObjectId),
			view => TryRemoveFamilyFromView(connection, view, familyId),
			_ => false
		);

	private static bool IsLeaderFamily(IFamily family) =>
		family.FamilyDescription.FamilyType.IsAssignableTo(typeof(ILeaderBase));

	private static bool IsLeaderTemplate(IProduct product) =>
		product.TryGetPredefinedFamily<ILeaderTemplate>(out _);

	/// <summary>
	/// A leader is removed only when the view's model resolves to a product with no ILeaderTemplate
	/// predefined family. Otherwise false is returned, which is reported as NonExistingObject.
	/// </summary>
	private static bool TryRemoveLeaderFamily(RepositoryWriteAccess connection, IProductView view, FamilyId leaderFamilyId) =>
		connection.TryGetProduct(view.Id.ModelId, out var product)
		&& !IsLeaderTemplate(product)
		&& view.RemoveFamily(leaderFamilyId);

	private bool TryRemoveFamilyFromView(RepositoryWriteAccess connection, IProductView view, FamilyId familyId)
	{
		if (!connection.TryGetFamily(familyId, out var family))
		{
			return false;
		}

		// Leader families bypass the pre-erase handlers entirely.
		if (IsLeaderFamily(family))
		{
			return TryRemoveLeaderFamily(connection, view, familyId);
		}

		// Each handler runs while the family still exists in the view, for example dropping tables
		// whose stamp is this family.
		foreach (var preEraseHandler in _preEraseHandlers.ToReadOnly())
		{
			preEraseHandler.Handle(view, familyId);
		}

		return view.RemoveFamily(familyId);
	}
}
