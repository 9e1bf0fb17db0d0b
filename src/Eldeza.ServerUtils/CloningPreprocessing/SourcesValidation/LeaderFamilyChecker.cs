/*
 * Decides whether a predefined leader family can be cloned, and lets any family whose type is not
 * a leader pass at once. For leaders, the outcome depends on the views status in the cloning
 * context: two statuses refuse outright. The third requires the leader's bound product instance to
 * be found through the connection. For families made from a template, that bound instance is then
 * checked with the supplied cloneable-object checker.
 */
using System;
using Eldeza.Container.Helpers;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation
	;

/// <summary>
/// Instances are created per request inside the scope tagged by IProjectLifetimeTag.
/// ApplyCallLogger sits alongside the CallLoggerForLeaderFamilyChecker wrapper, whose log entries
/// carry this class's method name.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
[ApplyCallLogger]
internal sealed class LeaderFamilyChecker : IFamilyCloningValidator
{
	#region Implementation of IFamilyCloningValidator

	public bool CanCloneFamily(IReadOnlyProduct destinationProduct, ViewsCloningContext viewCloningContext,
		IReadOnlyPredefinedFamily newFamily, IRepositoryReadAccess connection,
		ICloneableObjectChecker cloneableObjectChecker, out string errorDescription)
	{
		// destinationProduct is not checked because no step below reads it.
		Guard.ThrowIf.Argument.IsNull(viewCloningContext, nameof(viewCloningContext));
		Guard.ThrowIf.Argument.IsNull(newFamily,			nameof(newFamily));
		Guard.ThrowIf.Argument.IsNull(connection,			nameof(connection));
		Guard.ThrowIf.Argument.IsNull(cloneableObjectChecker, nameof(cloneableObjectChecker));

		// Example: a family whose type is not assignable to ILeaderBase returns true with a null
		// errorDescription, before the views status is read.
		if (!newFamily.FamilyDescription.FamilyType.IsAssignableTo(typeof(ILeaderBase)))
		{
			errorDescription = null;
			return true;
		}

		// Three statuses are handled below; any other value falls to the default case and throws
		// ArgumentOutOfRangeException naming viewCloningContext.
		switch (viewCloningContext.ViewsStatus)
		{
			case ViewsCloningContextStatus.ViewsAreNotAvailable:
			{
				errorDescription = Resources.Strings.ViewInfoIsNotAvailable(newFamily.FamilyDescription.Name);
				return false;
			}
			case ViewsCloningContextStatus.ViewsAreNotSame:
			{
				errorDescription = Resources.Strings.ViewFamilyCannotBeClonedToAnotherView(newFamily.FamilyDescription.Name);
				return false;
			}
			case ViewsCloningContextStatus.ViewsAreSame:
			{
				// IdOfBoundProductInstance goes through GetTopInstanceId, and the resulting id is
				// the one looked up through the connection.
				ProductInstanceId boundInstanceId = newFamily.As<ILeaderBase>().IdOfBoundProductInstance.GetTopInstanceId();
				if (!connection.TryGetProductInstance(boundInstanceId, out var boundInstance))
				{
					errorDescription = Resources.Strings.BoundInstanceIsNotAvailable(newFamily.FamilyDescription.Name);
					return false;
				}
				// For a family not made from a template, an existing bound instance is enough to
				// pass; the cloneable-object checker is consulted only after this point.
				if (!FamilyByTemplateIdProvider.IsFamilyByTemplate(newFamily.Id))
				{
					errorDescription = null;
					return true;
				}

				if (!cloneableObjectChecker.CanBeCloned(boundInstance))
				{
					errorDescription = Resources.Strings.BoundInstanceIsNotCloned(newFamily.FamilyDescription.Name);
					return false;
				}
				errorDescription = null;
				return false;
			}
			default: throw new ArgumentOutOfRangeException(nameof(viewCloningContext), @"Unexpected result returned from ViewsStatus");
		}
	}

	#endregion
}
