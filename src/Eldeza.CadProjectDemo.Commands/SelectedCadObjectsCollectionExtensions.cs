/*
 * Extension predicates over a context-menu selection that classify objects by the view
 * representation ViewRepresentationProvider finds for them. AreAllElementGraphicSymbols tests
 * every object, while the two Single variants need TryGetSingle to yield one object before its
 * representation type is tested.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;

using Prisarix.Extensions;

using System;
using System.Linq;
using Prisarix.CadInterop.Objects;

namespace Eldeza.CadProjectDemo.Commands;

internal static class SelectedCadObjectsCollectionExtensions
{
	public static Boolean AreAllElementGraphicSymbols(this SelectedCadObjectsCollection objectsCollection)
	{
		// Enumerable.All returns true for an empty sequence, so a selection with no objects counts
		// as all element graphic symbols.
		return objectsCollection.CadDbObjects.All(IsElementGraphicSymbol);
	}

	public static Boolean IsSingleElementGraphicSymbol(this SelectedCadObjectsCollection objectsCollection)
	{
		return objectsCollection.CadDbObjects.TryGetSingle(out var cadDbObject) && IsElementGraphicSymbol(cadDbObject);
	}

	public static Boolean IsSingleGraphicSymbol(this SelectedCadObjectsCollection objectsCollection)
	{
		return objectsCollection.CadDbObjects.TryGetSingle(out var cadDbObject) && IsGraphicSymbol(cadDbObject);
	}

	private static Boolean IsElementGraphicSymbol(ICadDbObject cadDbObject)
	{
		return ViewRepresentationProvider.TryGetViewRepresentation<ElementGraphicSymbolViewRepresentation>(
			cadDbObject, out _);
	}

	private static Boolean IsGraphicSymbol(ICadDbObject cadDbObject)
	{
		return ViewRepresentationProvider.TryGetViewRepresentation<IGraphicSymbolViewRepresentation>(
			cadDbObject, out _);
	}
}
