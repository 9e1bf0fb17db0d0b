using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System;
using System.Collections.Generic;
using Eldeza.Container;
using Eldeza.Interceptors;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

/// <summary>
/// Provides grips for one family facade type and moves them. Calls are routed to a provider by
/// FamilyFacadeType.
/// </summary>
public interface IGripPointProvider
{
    /// <summary>
    ///     Gets the type of the family facade handled by the provider.
    /// </summary>
    Type FamilyFacadeType { get; }

    /// <summary>
    ///     Gets grip point collection for the specified instance.
    /// </summary>
    /// <param name="family">The family of the specified instance.</param>
    /// <returns>Grip point collection, and a collection of families that affect the collection of grips.</returns>
    GripGroup GetGripGroup(IReadOnlyPredefinedFamily family, out IReadOnlyList<FamilyId>? dependencies);

    /// <summary>
    /// Used when the family sits in a composition; the graphic model family of that composition is
    /// passed as well.
    /// </summary>
    void MoveGripAtIndexInFamilyComposition(IRepositoryReadAccess readAccess, IPredefinedFamily family,
        ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModel, int gripNumber, SpaceVector shift);

    /// <summary>
    /// gripNumber indexes the group returned by GetGripGroup for the same family.
    /// </summary>
    void MoveGripAtIndexInFamily(IRepositoryReadAccess readAccess, IPredefinedFamily family, int gripNumber,
        SpaceVector shift);
}
