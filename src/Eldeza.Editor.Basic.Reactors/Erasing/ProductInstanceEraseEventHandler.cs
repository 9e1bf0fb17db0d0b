/*
 * Erases product instances named by erase events. Ids with a non-empty context are non-editable;
 * ids whose product or instance cannot be found, or whose removal fails, are non-existing.
 * Registered pre-erase handlers run on each resolved instance and its owning product before the
 * product removes it.
 */
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.Editor.Basic.Reactors.Erasing;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

[ObjectEraseEventHandler]
internal sealed class ProductInstanceEraseEventHandler
	: ObjectEraseEventHandler<EraseProductInstanceEventArgs>
{
	private readonly IReadOnlyList<IConcurrentProductInstancePreEraseHandler>
		_preEraseProductInstanceHandlers;

	public ProductInstanceEraseEventHandler(
		IReadOnlyList<IConcurrentProductInstancePreEraseHandler> preEraseProductInstanceHandlers)
	{
		Guard.ThrowIf.Argument.IsNull(preEraseProductInstanceHandlers);

		_preEraseProductInstanceHandlers = preEraseProductInstanceHandlers;
	}

	public override void Handle(
		IEnumerable<EraseProductInstanceEventArgs> eraseEventArgs,
		RepositoryWriteAccess writeAccess,
		HashSet<EraseError> eraseErrors)
	{
		Guard.ThrowIf.Argument.IsNull(eraseEventArgs);
		Guard.ThrowIf.Argument.IsNull(eraseErrors);

		foreach (var eraseEventArg in eraseEventArgs)
		{
			var productInstanceId = eraseEventArg.ProductInstanceId;

			if (!productInstanceId.IsContextEmpty)
			{
				eraseErrors.Add(EraseError.NonEditableObject);
			}
			else if (!TryRemoveProductInstance(productInstanceId, writeAccess))
			{
				eraseErrors.Add(EraseError.NonExistingObject);
			}
		}
	}

	private bool TryRemoveProductInstance(
		ProductInstanceId productInstanceId,
		RepositoryWriteAccess writeAccess)
	{
		// The owning product is found through the model id of the id's TopObjectId. Both lookups
		// must succeed before any handler runs, so a missing instance leaves the product
		// untouched.
		if (
			!writeAccess.TryGetProduct(productInstanceId.TopObjectId.ModelId, out var product)
			|| !writeAccess.TryGetProductInstance(productInstanceId, out var productInstance))
		{
			return false;
		}

		foreach (var preEraseHandler in _preEraseProductInstanceHandlers.ToReadOnly())
		{
			preEraseHandler.Handle(productInstance, product);
		}

		// Removal uses TopObjectId, the same part of the id that the product lookup used.
		return product.RemoveProductInstance(productInstanceId.TopObjectId);
	}
}
