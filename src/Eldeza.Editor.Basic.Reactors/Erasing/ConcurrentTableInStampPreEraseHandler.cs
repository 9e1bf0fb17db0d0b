/*
 * Before a family is erased from a view, removes every table-in-stamp family in that view whose
 * stamp id equals the erased family's id.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableInStampPreEraseHandler
	: IConcurrentFamilyPreEraseHandler
{
	public void Handle(IProductView view, FamilyId familyToErase)
	{
		Guard.ThrowIf.Argument.IsNull(view);

		// Ids are gathered first so that removals start only after the enumeration of the view's
		// predefined families has finished.
		var tableInStampIds = new List<FamilyId>();

		foreach (var tableInStamp in view.GetPredefinedFamilies<ITableInStamp>())
		{
			if (tableInStamp.Facade().StampId == familyToErase)
			{
				tableInStampIds.Add(tableInStamp.Id);
			}
		}

		foreach (var tableId in tableInStampIds)
		{
			var result = view.RemoveFamily(tableId);
		}
	}
}
