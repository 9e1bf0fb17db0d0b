/*
 * Shows one binding group in the copy dialog. It hands a CopyBoundObjects, built from every
 * instance of the choice, to the base row as its object list. When none of the group's instances
 * are copied, it replaces the target, path and note texts with descriptions of the owner groups
 * the objects are copied only with.
 */
using Eldeza.Constructions.ClientCommands.ObjectGroups;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.Commands;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions
{
	public sealed class CopyBindingRowViewModel : BindingGroupRowViewModel
	{
		private readonly CopyBoundObjects _boundObjects;

		internal CopyBindingRowViewModel(
			BindingGroupChoice choice,
			CopyConstructionsModel model,
			CopyConstructionNames names)
			: this(choice, names, new CopyBoundObjects(choice.AllInstances.AsReadOnly(), model, names))
		{
			Guard.ThrowIf.Argument.IsNull(choice, nameof(choice));
			Guard.ThrowIf.Argument.IsNull(model, nameof(model));
			Guard.ThrowIf.Argument.IsNull(names, nameof(names));
		}

		private CopyBindingRowViewModel(
			BindingGroupChoice choice,
			CopyConstructionNames names,
			CopyBoundObjects boundObjects)
			: base(choice, names, boundObjects.Objects)
		{
			_boundObjects = boundObjects;

			// Refresh runs only after _boundObjects is assigned, because RefreshObjects reads it.
			Refresh();
		}

		/// <summary>
		/// A group left without copied objects has nothing to copy.
		/// </summary>
		public override GroupRowStatus Status => HasCopiedObjects
			? base.Status
			: GroupRowStatus.NothingToCopy;

		public override TextWithNames TargetName => HasCopiedObjects
			? base.TargetName
			: _boundObjects.DescribeOnlyWithOwners();

		public override string TargetFullPath => HasCopiedObjects
			? base.TargetFullPath
			: _boundObjects.DescribeOnlyWithOwners().Text;

		public override TextWithNames NoteText => HasCopiedObjects
			? base.NoteText
			: _boundObjects.DescribeCopiedOnlyWithOwners();

		/// <summary>
		/// The header compares the copied count from Choice.Instances with the total of all bound
		/// objects.
		/// </summary>
		public override string ObjectsHeader => _boundObjects.DescribeCount(Choice.Instances.Count);

		/// <summary>
		/// Copied objects are counted from Choice.Instances, while the object list was built from
		/// AllInstances.
		/// </summary>
		private bool HasCopiedObjects => Choice.Instances.Count > 0;

		private protected override void RefreshObjects()
			=> _boundObjects.Refresh(HasCopiedObjects);
	}
}
