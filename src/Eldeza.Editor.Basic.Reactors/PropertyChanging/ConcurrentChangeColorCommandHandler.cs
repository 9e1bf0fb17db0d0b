/*
 * Recolors products in one write transaction. A product is changed only if it has static graphics
 * and its color matches the old query; it then gets the channels that the new query sets and keeps
 * the rest. TryHandle opens the transaction. ChangeColorsWhereNeed walks the products and counts
 * matches and changes, using the two helpers to test each match and build each new color. A null
 * channel in a query means "any" when matching and "keep" when replacing.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Editor.Basic.Reactors.PropertyChanging;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentChangeColorCommandHandler : IConcurrentRepositoryCommandHandler<ChangeColorCommandResult,
	ChangeColorCommand>
{
	private readonly IConcurrentRepository _concurrentRepository;
	
	public ConcurrentChangeColorCommandHandler(IConcurrentRepository concurrentRepository)
	{
		Guard.ThrowIf.Argument.IsNull(concurrentRepository);

		_concurrentRepository = concurrentRepository;
	}

	public bool TryHandle(ChangeColorCommand input, [MaybeNullWhen(false)] out ChangeColorCommandResult output)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		ChangeColorCommandResult? result = null;
		// The lambda writes result through the closure, so output is null unless the transaction
		// ran it.
		var flag = _concurrentRepository.TryExecuteTransaction(access => { result = ChangeColorsWhereNeed(access, input.OldColor, input.NewColor); }, TransactionDescription.ChangeInstanceProperty);
		output = result;

		return flag;
	}

	#region Private data
	
	private static ChangeColorCommandResult ChangeColorsWhereNeed(RepositoryWriteAccess access, ColorQuery oldColorQuery, ColorQuery newColorQuery)
	{
		var totalFindCount = 0;
		var totalChangedCount = 0;

		foreach (var product in access.GetProducts().ToReadOnly())
		{
			// Products without static graphics are neither counted nor changed.
			if (!product.TryGetStaticGraphicsBase(out var facade)) continue;
			
			var currentColor = facade.Value.Facade().Color;

			if (!IsColorMatchesColorQuery(currentColor, oldColorQuery)) continue;
			// A match counts even when the new color turns out equal, so the found count can
			// exceed the changed count.
			totalFindCount++;

			// Example: current (10, 20, 30, 255) with a new query setting only Red = 200 gives
			// (200, 20, 30, 255).
			var resultColor = CreateResultColor(currentColor, newColorQuery);
			
			//Performance optimization. If source and result color are same, there is no need for changing
			if (currentColor.Equals(resultColor))
				continue;
			
			// The property is set through the editable facade inside the open transaction, so the
			// change belongs to it.
			facade.Value.EditableFacade().SetProperty(x => x.Color, resultColor);
			totalChangedCount++;
		}

		return new ChangeColorCommandResult(totalFindCount, totalChangedCount);
	}

	private static Color CreateResultColor(Color oldColor, ColorQuery newColorQuery)
	{
		return Color.FromSRgb(
			r: newColorQuery.Red ?? oldColor.Red,
			g: newColorQuery.Green ?? oldColor.Green,
			b: newColorQuery.Blue ?? oldColor.Blue,
			a: newColorQuery.Alpha ?? oldColor.Alpha,
			isByLayer: newColorQuery.IsByLayer ?? oldColor.IsByLayer);
	}

	#endregion
	
	#region Static methods

	private static bool IsColorMatchesColorQuery(Color oldColor, ColorQuery oldColorQuery)
	{
		return IsMatching(oldColor.Red, oldColorQuery.Red) &&
		       IsMatching(oldColor.Green, oldColorQuery.Green) &&
		       IsMatching(oldColor.Blue, oldColorQuery.Blue) &&
		       IsMatching(oldColor.Alpha, oldColorQuery.Alpha) &&
		       IsMatching(oldColor.IsByLayer, oldColorQuery.IsByLayer);
	}

	private static bool IsMatching<T>(T value, T? query) where T : struct
	{
		// An empty query field matches anything; otherwise the channel must equal it. A query with
		// all five fields null matches every color.
		return !query.HasValue || value.Equals(query);
	}
	
	#endregion
}
