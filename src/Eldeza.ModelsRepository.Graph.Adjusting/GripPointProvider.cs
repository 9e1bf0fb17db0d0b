/*
 * Base for grip point providers bound to one facade type T. The public IGripPointProvider members
 * check their arguments for null, view the untyped family as T through As<T> or AsPredefined<T>,
 * and forward to the protected abstract overloads that subclasses implement. FamilyFacadeType
 * reports typeof(T), which callers use to pick a provider for a family.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

/// <summary>
/// Representing GripPointProvider in the repository for specific facade type
/// </summary>
/// <typeparam name="T">Facade type</typeparam>
public abstract class GripPointProvider<T> : IGripPointProvider
    where T : class, IPredefinedFamilyFacade
{
    /// <summary>
    /// Must equal the family's FamilyDescription.FamilyType exactly for the adapter's dictionary
    /// lookup to reach this provider.
    /// </summary>
    public Type FamilyFacadeType => typeof(T);

    /// <summary>
    /// dependencies is whatever the subclass returns. The room and connection providers here set it
    /// to null.
    /// </summary>
    public GripGroup GetGripGroup(IReadOnlyPredefinedFamily family, out IReadOnlyList<FamilyId> dependencies)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));

        return GetGripGroup(family.As<T>(), out dependencies);
    }

    /// <summary>
    /// Used when the family sits inside a product instance's composition. graphicModel is passed on
    /// without a null check, and each subclass decides whether it uses it.
    /// </summary>
    public void MoveGripAtIndexInFamilyComposition(IRepositoryReadAccess readAccess, IPredefinedFamily family, ProductInstancePredefinedFamily<BasicData.ISpaceGraphicModel> graphicModel, int gripNumber, SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        MoveGripAtIndexInFamilyComposition(readAccess, family.AsPredefined<T>(), graphicModel, gripNumber, shift);
    }

    /// <summary>
    /// Used for families moved in their own space, with no owning graphic model.
    /// </summary>
    public void MoveGripAtIndexInFamily(IRepositoryReadAccess readAccess, IPredefinedFamily family, int gripNumber, SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));

        MoveGripAtIndexInFamily(readAccess, family.AsPredefined<T>(), gripNumber, shift);
    }

    protected abstract void MoveGripAtIndexInFamily(IRepositoryReadAccess readAccess, PredefinedFamily<T> family, int gripNumber, SpaceVector shift);

    protected abstract GripGroup GetGripGroup(T facade, out IReadOnlyList<FamilyId> dependencies);

    protected abstract void MoveGripAtIndexInFamilyComposition(IRepositoryReadAccess readAccess, PredefinedFamily<T> facade, ProductInstancePredefinedFamily<BasicData.ISpaceGraphicModel> graphicModel, int gripNumber, SpaceVector shift);
}
