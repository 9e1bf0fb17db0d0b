/*
 * Creates a joint element product instance in the target product and view and copies system and
 * level data onto it from the victim trace. TryCreate looks up the joint element product by id,
 * adds an instance through the product instance inserter and writes the given transformation into
 * the instance's space graphic model. It then copies system and level from the connection's trace
 * when that trace instance can be found. A missing product or a failed insertion returns false,
 * while an instance without a space graphic model throws.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <inheritdoc/>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementInstanceCreator : IConcurrentJointElementInstanceCreator
{
	private readonly IProductInstanceInserter _productInstanceInserter;

	public ConcurrentJointElementInstanceCreator(IProductInstanceInserter productInstanceInserter)
	{
		Guard.ThrowIf.Argument.IsNull(productInstanceInserter, nameof(productInstanceInserter));

		_productInstanceInserter = productInstanceInserter;
	}

	/// <inheritdoc/>
	public bool TryCreate(
		TargetProductInfo target,
		RepositoryWriteAccess writeAccess,
		ModelId jointElementProductId,
		TransformationMatrix jointElementTransformation,
		ConnectionForJointElement? connection,
		[MaybeNullWhen(false)] out IProductInstance instance)
	{
		// Both the target and the transformation are checked before the repository is touched.
		Guard.ThrowIf.Argument.IsStructNotInitialized(target.IsInitialized, nameof(target));
		Guard.ThrowIf.Argument.IsNull(jointElementTransformation, nameof(jointElementTransformation));

		if (!TryCreateInstance(target.Product, target.View, jointElementProductId, jointElementTransformation, writeAccess, out instance))
		{
			return false;
		}

		// System and level are copied only after the instance exists, because they are applied by
		// its id.
		ApplySystemAndLevelFromVictim(writeAccess, instance.Id, connection);
		return true;
	}

	private bool TryCreateInstance(
		IProduct model,
		IProductView view,
		ModelId jointElementProductId,
		TransformationMatrix jointElementTransformation,
		RepositoryWriteAccess writeAccess,
		[MaybeNullWhen(false)] out IProductInstance instance)
	{
		instance = null;

		// An unknown product id is a normal failure and returns false rather than throwing.
		if (!writeAccess.TryGetProduct(jointElementProductId, out var jointElementProduct))
		{
			return false;
		}

		// The inserter's second out value is not needed here and is discarded.
		if (!_productInstanceInserter.TryAddProductInstance(model, jointElementProduct, view, out instance, out _))
		{
			return false;
		}

		// A joint element without a space graphic model cannot be placed, so this is treated as an
		// invalid state and throws rather than returning false.
		if (!instance.TryGetPredefinedFamily<ISpaceGraphicModel>(out var spaceGraphicModelPredefinedFamily))
		{
			throw new InvalidOperationException("Joint element product must contain space graphic model");
		}

		// The transformation is stored on the instance's space graphic model, and the value
		// returned by SetProperty is discarded.
		_ = spaceGraphicModelPredefinedFamily.EditableFacade().SetProperty(static s => s.Transformation, jointElementTransformation);
		return true;
	}

	private static void ApplySystemAndLevelFromVictim(
		RepositoryWriteAccess writeAccess,
		ProductInstanceId jointElementId,
		ConnectionForJointElement? connection)
	{
		// With no connection, or when its trace instance cannot be found, the instance keeps
		// whatever system and level it already has.
		if (connection == null || !writeAccess.TryGetProductInstance(connection.TraceId, out _))
		{
			return;
		}

		// The system is copied first and then the level, both taken from the same trace.
		CurrentSystemHelper.ApplySystemFromSource(writeAccess, jointElementId, connection.TraceId);
		CurrentLevelHelper.ApplyLevelFromSource(writeAccess, jointElementId, connection.TraceId);
	}
}
