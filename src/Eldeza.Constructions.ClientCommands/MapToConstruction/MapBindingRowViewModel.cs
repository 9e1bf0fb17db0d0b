/*
 * Row view model for one binding group in the map-to-construction dialog. It passes the choice,
 * the names and an object list built from the choice's instances to the base row, then refreshes
 * the row once.
 */
using Prisarix.Common.Guard;
namespace Eldeza.Constructions.ClientCommands.MapToConstruction;
public sealed class MapBindingRowViewModel : ObjectGroups.BindingGroupRowViewModel
{
	internal MapBindingRowViewModel(ObjectGroups.BindingGroupChoice choice, ObjectGroups.ConstructionNames names)
		: base(choice, names, ObjectGroups.GroupChoiceRowViewModel.CreateObjects(choice.Instances))
	{
		Guard.ThrowIf.Argument.IsNull(choice, "choice");
		Guard.ThrowIf.Argument.IsNull(names, "names");
		Refresh();
	}
}
