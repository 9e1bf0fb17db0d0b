using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.Constructions.ClientLogic;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientCommands.InsertConstruction;

/// <summary>
/// The view model of a construction insertion dialog: the constructions to choose from and the offset of the
/// inserted one.
/// </summary>
public interface IConcurrentInsertConstructionViewModel : INotifyPropertyChanged
{
	/// <summary>
	/// The constructions that can be inserted, by kind then name.
	/// </summary>
	IReadOnlyList<ConstructionProduct> Constructions { get; }

	/// <summary>
	/// True when there is a construction to choose.
	/// </summary>
	bool HasConstructions { get; }

	/// <summary>
	/// The chosen construction, null when none is.
	/// </summary>
	ConstructionProduct? SelectedConstruction { get; set; }

	/// <summary>
	/// The offset along X.
	/// </summary>
	Meter X { get; set; }

	/// <summary>
	/// The offset along Y.
	/// </summary>
	Meter Y { get; set; }

	/// <summary>
	/// The offset along Z.
	/// </summary>
	Meter Z { get; set; }

	/// <summary>
	/// The placement of the inserted construction: the offset, not rotated.
	/// </summary>
	TransformationMatrix Placement { get; }

	/// <summary>
	/// True when a construction is chosen.
	/// </summary>
	bool CanInsert { get; }
}
