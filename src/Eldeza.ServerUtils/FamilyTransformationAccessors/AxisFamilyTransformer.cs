/*
 * Moves an axis family by shifting its interpolation points by the translation of a transformation
 * matrix. It does this both when an existing axis is moved and when a cloned axis is placed. Both
 * entry points reject a null matrix and then call one private helper that rewrites the points.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.Cloning;
using System.Linq;
using GuardIn = Eldeza.Guard;
using GuardOut = Prisarix.Common.Guard;
using ValueObjectsIn = Eldeza.CommonValueObjects;
using CollectionsOut = Prisarix.Collections;
using FunctionalProgrammingIn = Eldeza.Functional;
using FunctionalProgrammingOut = Prisarix.Common;
using CodeConvernsionsOut = Prisarix.Common.CodeConventions;
using ContainerIn = Eldeza.Container;
using ContainerOut = Eldeza.Core.Container;
using EventBrokerIn = Eldeza.EventBroker;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

/// <inheritdoc />
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class AxisFamilyTransformer
	: FamilyTransformationSetter<IAxis>
{
	private static void SetTransformationMatrix(PredefinedFamily<IAxis> axis, TransformationMatrix transformationMatrix)
	{
		// Only the translation of the matrix is read, so any rotation or scale in it does not
		// reach the points. For example, a translation of (10, 0, 0) turns the point (1, 2, 3)
		// into (11, 2, 3).
		var translation = transformationMatrix.Translation;
        // The point list is replaced with a new list rather than edited in place, and an empty
        // list stays empty.
        axis.EditableFacade().SetProperty(f => f.InterpolationPoints, points => points.Select(p => p + translation).ToList());
	}

	/// <inheritdoc />
	protected override void TransformBy(PredefinedFamily<IAxis> family, MovedObjectAdditionalParameters additionalParameters, IRepositoryReadAccess readAccess, TransformationMatrix transformationMatrix)
	{
		GuardOut.ThrowIf.Argument.IsNull(transformationMatrix, nameof(transformationMatrix));
		
		SetTransformationMatrix(family, transformationMatrix);
	}

	/// <inheritdoc />
	protected override void TransformClonedFamily(IRepositoryReadAccess readAccess, ReadOnlyPredefinedFamily<IAxis> sourceFamily,PredefinedFamily<IAxis> clonedFamily,TransformationMatrix transformBy, ICloneMap cloneMap)
	{
		// Only the cloned copy is shifted; the source family and the clone map are not read.
		GuardOut.ThrowIf.Argument.IsNull(transformBy, nameof(transformBy));
		SetTransformationMatrix(clonedFamily, transformBy);
	}
}
