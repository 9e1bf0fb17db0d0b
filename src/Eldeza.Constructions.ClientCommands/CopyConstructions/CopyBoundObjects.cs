/*
 * Holds the objects bound to one binding group as GroupObjectViewModel items, kept in the same
 * order as the source list so that Refresh can pair them by index. For each object it asks the
 * model whether a not-copied owner group holds it. It uses that answer to mark the copied state
 * and build a status detail, and to format the count and owner-name texts shown by the row.
 */
using System.Collections.Generic;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions
{
	/// <summary>
	/// The objects bound to one binding group, with their copy state and the owners
	/// they are copied only with.
	/// </summary>
	internal sealed class CopyBoundObjects
	{
		private const string OwnerNamesSeparator = ", ";

		private readonly IReadOnlyList<CloneSourceObject> _boundObjects;
		private readonly CopyConstructionsModel _model;
		private readonly CopyConstructionNames _names;
		private readonly List<ObjectGroups.GroupObjectViewModel> _objects;

		internal CopyBoundObjects(
			IReadOnlyList<CloneSourceObject> boundObjects,
			CopyConstructionsModel model,
			CopyConstructionNames names)
		{
			Guard.ThrowIf.Argument.IsNull(boundObjects, nameof(boundObjects));
			Guard.ThrowIf.Argument.IsNull(model, nameof(model));
			Guard.ThrowIf.Argument.IsNull(names, nameof(names));

			_boundObjects = boundObjects;
			_model = model;
			_names = names;

			// Capacity and order match boundObjects; Refresh depends on _objects[i] belonging to
			// _boundObjects[i].
			_objects = new List<ObjectGroups.GroupObjectViewModel>(boundObjects.Count);
			foreach (CloneSourceObject boundObject in boundObjects)
				_objects.Add(new ObjectGroups.GroupObjectViewModel(boundObject.Name));
		}

		internal IReadOnlyList<ObjectGroups.GroupObjectViewModel> Objects => _objects;

		internal string DescribeCount(int copiedCount)
		{
			int totalCount = _boundObjects.Count;

			// Partial copies show both numbers. For example, 3 of 5 copied formats "3" with
			// ObjectsCounted into CopyCopiedObjectsOfAll with 5, while 0 or 5 copied shows only
			// the total count of 5.
			if (copiedCount == 0 || copiedCount == totalCount)
				return StringsCountedNouns.Format(totalCount, "ObjectsCounted");

			string copiedCountText = StringsCountedNouns.Format(copiedCount, "ObjectsCounted");
			return string.Format(Strings.CopyCopiedObjectsOfAll, copiedCountText, totalCount);
		}

		internal TextWithNames DescribeOnlyWithOwners()
			=> TextWithNames.Format(Strings.CopyOnlyWithInstances, JoinOwnerNames());

		internal TextWithNames DescribeCopiedOnlyWithOwners()
			=> TextWithNames.Format(Strings.CopyNoteCopiedOnlyWithInstances, JoinOwnerNames());

		internal void Refresh(bool hasCopiedObjects)
		{
			for (int index = 0; index < _objects.Count; index++)
			{
				CloneSourceObject boundObject = _boundObjects[index];
				// An object is copied exactly when the model finds no not-copied owner choice for
				// it; otherwise the out value names that owner group.
				bool isCopied = !_model.TryGetNotCopiedOwnerChoice(boundObject, out CopyMappingGroupChoice notCopiedOwnerChoice);
				// When the group copies nothing, the details stay empty because the row texts
				// already name the owners.
				TextWithNames statusDetail = hasCopiedObjects
					? DescribeObject(boundObject, notCopiedOwnerChoice)
					: TextWithNames.Empty;

				_objects[index].Update(isCopied, statusDetail);
			}
		}

		private TextWithNames JoinOwnerNames()
		{
			// The set removes duplicate owners, so each owner group is named once, in first-seen
			// order. For example, objects A and B under owner X and C under owner Y give "X, Y".
			var ownerChoices = new HashSet<CopyMappingGroupChoice>();
			var names = new List<TextWithNames>();

			foreach (CloneSourceObject boundObject in _boundObjects)
			{
				if (_model.TryGetNotCopiedOwnerChoice(boundObject, out CopyMappingGroupChoice ownerChoice)
					&& ownerChoices.Add(ownerChoice))
				{
					names.Add(TextWithNames.Name(_names.GetGroupName(ownerChoice)));
				}
			}

			return TextWithNames.Join(OwnerNamesSeparator, names);
		}

		private TextWithNames DescribeObject(CloneSourceObject boundObject, CopyMappingGroupChoice notCopiedOwnerChoice)
		{
			// The owner reason takes precedence over the nested-in-source note.
			if (notCopiedOwnerChoice != null)
			{
				return TextWithNames.Format(
					Strings.CopyOnlyWithInstances,
					TextWithNames.Name(_names.GetGroupName(notCopiedOwnerChoice)));
			}

			// Only whether the source is nested matters here; the instance id read into this
			// variable is not used.
			ProductInstanceId nestedInstanceId = default;
			if (boundObject.TryGetSourceNestedInstanceId(out nestedInstanceId))
				return TextWithNames.Plain(Strings.NestedInSource);

			return TextWithNames.Empty;
		}
	}
}
