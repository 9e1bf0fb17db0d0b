/*
 * Collects every level found anywhere in each product's nesting and labels it with a readable
 * path. Read walks the products in order, and AnalyzeProductComposition recurses depth-first
 * through nested instances, adding each level to a list kept for that product. Read then stamps
 * every entry in that list with the product's serialized id before adding the entries to the final
 * result.
 */
using System.ComponentModel;
using Eldeza.Api.CollaborationRepository.Serialization;
using Eldeza.Api.Model.Identifiers;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Api.Model.Read;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.Api.CollaborationRepository.Reading;

/// <summary>
/// <see cref="IEldezaReader{T}"/> implementation that returns all levels ordered hierarchically with custom paths.
/// </summary>
internal sealed class LevelReader : IEldezaReader<List<EldezaLevelLocation>>
{
	private const string UnknownRoot = "UnknownRoot";
	private readonly IInstanceIdSerializer _instanceIdSerializer = new InstanceIdSerializer();
	private readonly IModelIdSerializer _modelIdSerializer = new ModelIdSerializer();

	public List<EldezaLevelLocation> Read(IEldezaReadContext context)
	{
		Guard.ThrowIf.Argument.IsNull(context, nameof(context));

		var products = context.ReadAccess.GetProducts();
		var levels = new List<EldezaLevelLocation>();

		foreach (var product in products)
		{
			Guard.ThrowIf.Variable.IsNull(product, nameof(product));

			// A product without a name facade is still processed, using this placeholder as the
			// first part of its paths.
			var rootProductName = UnknownRoot;
			if (product.TryGetPredefinedFacade<IProductName>(out var productNameFacade))
			{
				rootProductName = productNameFacade.Name;
			}

			var productLevels = new List<EldezaLevelLocation>();
			AnalyzeProductComposition(context, product, rootProductName, productLevels);

			// This runs after the whole recursion, so a level nested at any depth gets the
			// top-level product as its container, not an intermediate instance.
			foreach (var level in productLevels)
			{
				level.ContainerId = new EldezaModelId(_modelIdSerializer.Serialize(product.ProductId));
			}

			levels.AddRange(productLevels);
		}
		return levels;
	}

	[Localizable(false)]
	private void AnalyzeProductComposition(IEldezaReadContext context, IReadOnlyProductInstanceComposition product, string currentPath, List<EldezaLevelLocation> results)
	{
		// The loop iterates a list copied before it starts, not the live NestedInstances sequence.
		var productInstancesBeforeLoop = product.NestedInstances.ToList();
		foreach (var prodInstance in productInstancesBeforeLoop)
		{
			var productName = "Unknown";
			if (prodInstance.TryGetPredefinedFacade<IProductName>(out var productNameFacade))
			{
				productName = productNameFacade.Name;
			}

			// Example: root "Tower" and instance "Floor 2" give "Tower - Floor 2". With level name
			// "L2", the stored path becomes "Tower - Floor 2 (L2)", and child paths continue from
			// "Tower - Floor 2".
			var instancePath = currentPath + " - " + productName;

			if (prodInstance.TryGetPredefinedFacade<ILevel>(out var levelFacade))
			{
				// This stays null when the instance has no graphic model facade. A missing
				// converter, or a converter result of another type, throws instead.
				DtoTransformationMatrix? dtoTransformationMatrix = null;
				if (prodInstance.TryGetPredefinedFacade<ISpaceGraphicModel>(out var spaceGraphicModelFacade))
				{
					TransformationMatrix? transformationMatrix = spaceGraphicModelFacade.Transformation;

					var dtoConverter = context.DtoConvertersProvider.GetDtoConverter(typeof(TransformationMatrix));
					Guard.ThrowIf.Variable.IsNull(dtoConverter, nameof(dtoConverter));

					dtoTransformationMatrix = dtoConverter.ToDtoDirect(transformationMatrix) as DtoTransformationMatrix;
					Guard.ThrowIf.Variable.IsNull(dtoTransformationMatrix, nameof(dtoTransformationMatrix));
				}

				// The level is added before the recursion, so a parent level always comes before
				// its nested levels in the results.
				results.Add(new EldezaLevelLocation
				{
					LevelInstanceId = new EldezaInstanceRef(_instanceIdSerializer.Serialize(levelFacade.FamilyId.AsUntyped())),
					Path = instancePath + " (" + levelFacade.LevelName + ")",
					TransformationMatrix = dtoTransformationMatrix
				});
			}

			// Recursion occurs regardless of level facade presence
			AnalyzeProductComposition(context, prodInstance, instancePath, results);
		}
	}
}
