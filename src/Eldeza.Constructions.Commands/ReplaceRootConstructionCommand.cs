using Eldeza.Constructions.Commands.Resources;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common;
using Prisarix.Common.ValueObjects.Common;
using System.ComponentModel;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Команда смены корневой конструкции на другую.
/// </summary>
public sealed class ReplaceRootConstructionCommand : ProductCommand,
	IFallibleRepositoryCommand<EmptyOutput>
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="productId">Идентификатор продукта, корневую конструкцию которого заменяем.</param>
	/// <param name="newRootConstructionId">Идентификатор экземпляра конструкции нового корневого объекта.</param>
	/// <param name="pairs">Пары из текущего дерева конструкции и нового дерева конструкции.</param>
	/// <param name="newRootPlacement">Позиция корневой конструкции относительно опорного объекта, если
	/// необходимо сохранить позицию.</param>
	[Localizable(false)]
	public ReplaceRootConstructionCommand(ModelId productId, ModelId newRootConstructionId,
		ConstantDictionary<ProductInstanceId, NewTreePlace> pairs,
		Optional<TransformationMatrix> newRootPlacement)
		: base(productId)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(pairs.IsValid);
		foreach (var (oldId, place) in pairs)
		{
			// The parameter name is passed explicitly so the error names the dictionary, not the
			// loop variable.
			Guard.ThrowIf.Argument.IsStructNotInitialized(place.IsValid, nameof(pairs));

			// Every key must belong to the product whose root is being replaced.
			if (oldId.TopObjectId.ModelId != productId)
			{
				throw new ArgumentException(
					"Old constructions are constructions of the product", nameof(pairs));
			}

			// A place without an id in the new root product skips this check, so such places are
			// accepted.
			if (place.TryGetIdInNewRootProduct(out var newId))
			{
				// Any place that has an id must point into the new root construction's model.
				if (newId.TopObjectId.ModelId != newRootConstructionId)
				{
					throw new ArgumentException(
						"Places are constructions of the new root construction product", nameof(pairs));
				}
			}
		}

		NewRootConstructionId = newRootConstructionId;
		Pairs = pairs;
		// An absent placement means the position of the root is not kept.
		NewRootPlacement = newRootPlacement;
	}


	/// <inheritdoc/>
	public string Name => Strings.ReplaceRootConstructionCommand;

	/// <summary>
	/// Идентификатор нового корневого объекта.
	/// </summary>
	public ModelId NewRootConstructionId { get; }

	/// <summary>
	/// Пары из текущего дерева конструкции и нового дерева конструкции. Пары пустых объектов игнорируются.
	/// </summary>
	public ConstantDictionary<ProductInstanceId, NewTreePlace> Pairs { get; }

	/// <summary>
	/// Позиция корневой конструкции относительно опорного объекта, если необходимо сохранить позицию.
	/// </summary>
	public Optional<TransformationMatrix> NewRootPlacement { get; }
}
