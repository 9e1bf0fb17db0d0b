using System;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.Cloning;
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
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

/// <inheritdoc />
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ClonedGraphicSymbolTransformer
	: IClonedFamilyTransformationSetter
{
	/// <inheritdoc />
	public Type BaseSupportingFamilyType => typeof(IGraphicSymbol);
		
	/// <inheritdoc />
	public void TransformClonedFamily(IRepositoryReadAccess readAccess, IReadOnlyPredefinedFamily sourceFamily, IPredefinedFamily clonedFamily, TransformationMatrix transformBy, ICloneMap cloneMap)
	{
	}
}
