/*
 * Moves one grip point of a family, found by FamilyId in a write access, by handing the move to
 * the IGripPointProvider registered for that family's facade type. The constructor indexes the
 * providers by FamilyFacadeType. TryMoveGripPoint looks up the family, picks its provider, and
 * then either moves the grip in the family's own space or moves it within the composition owned by
 * a product instance. It returns false when the family, a provider or the owner graphic model
 * can't be found, and true once the provider has been called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScopeAttribute(typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentGripPointAdapter : IConcurrentGripPointAdapter
{
    /// <summary>
    /// Keyed by exact facade type, so a family is matched only when FamilyDescription.FamilyType
    /// equals some provider's typeof(T). ToDictionary throws if two providers report the same type.
    /// </summary>
    private readonly IReadOnlyDictionary<Type, IGripPointProvider> _providers;

    public ConcurrentGripPointAdapter(IReadOnlyList<IGripPointProvider> providers)
    {
        Guard.ThrowIf.Argument.IsNull(providers, nameof(providers));
        
        _providers = providers.ToDictionary(provider => provider.FamilyFacadeType);
    }

    public bool TryMoveGripPoint(RepositoryWriteAccess access, FamilyId groupId, int gripNumber, SpaceVector shift)
    {
        if (!access.TryGetPredefinedFamily(groupId, out IPredefinedFamily family))
        {
            return false;
        }
        
        if (!_providers.TryGetValue(family.FamilyDescription.FamilyType, out IGripPointProvider gripPointsProvider))
        {
            return false;
        }

        // A family with an empty context, or one built from a template, is moved on its own. Any
        // other family needs the space graphic model of its owner.
        if (groupId.ContextId.IsEmpty() || BasicData.FamilyByTemplateIdProvider.IsFamilyByTemplate(groupId))
        {
            gripPointsProvider.MoveGripAtIndexInFamily(access.ReadAccess, family, gripNumber, shift);
            return true;
        }

        if (!TryGetOwnerSpaceGraphicModel(access, groupId, out ProductInstancePredefinedFamily<BasicData.ISpaceGraphicModel> ownerSpaceGraphicModel))
        {
            return false;
        }

        gripPointsProvider.MoveGripAtIndexInFamilyComposition(access.ReadAccess, family, ownerSpaceGraphicModel, gripNumber, shift);
        return true;
    }

    private static bool TryGetOwnerSpaceGraphicModel(RepositoryWriteAccess access, FamilyId familyId, out ProductInstancePredefinedFamily<BasicData.ISpaceGraphicModel> ownerSpaceGraphicModel)
    {
        ownerSpaceGraphicModel = default;

        // The owner is the product instance at the top of the family's context chain. Both lookups
        // must succeed for the method to return true.
        var ownerInstanceId = new DataProvider.ProductInstanceId(familyId.ContextId.GetTopContextId());
        return access.TryGetProductInstance(ownerInstanceId, out Products.IProductInstance ownerInstance) &&
               ownerInstance.TryGetPredefinedFamily(out ownerSpaceGraphicModel);
    }
}
