/*
 * Shared grip behaviour for leader families, with two grips: index 0 is the leader position and
 * index 1 is the extension line position. Reading grips opens a repository read connection and
 * asks the leader transformer for both positions in global coordinates, along with the families
 * they depend on. Moving a grip passes the shift to the matching transformer method. The
 * composition overload behaves like the local one and ignores the graphic model. Subclasses only
 * choose the leader facade type and pass in the transformer and the repository.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.LeadersTransformation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

internal abstract class LeaderFamilyGripProviderBase<T> : GripPointProvider<T>
where T : class, ILeaderBase
{
    /// <summary>
    /// Highest valid grip index. Together with the two constants below, it gives exactly two grips.
    /// </summary>
    private const int MaxGripNumber = 1;
    
    private const int LeaderPositionGripNumber = 0;
    
    private const int ExtensionLinePositionGripNumber = 1;
    
    private readonly IConcurrentRepository _repository;

    private readonly IConcurrentLeaderTransformer _leaderTransformer;

    protected LeaderFamilyGripProviderBase(IConcurrentLeaderTransformer leaderTransformer, IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(leaderTransformer, nameof(leaderTransformer));
        
        _leaderTransformer = leaderTransformer;
        _repository = repository;
    }

    protected override void MoveGripAtIndexInFamilyComposition(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, ProductInstancePredefinedFamily<BasicData.ISpaceGraphicModel> graphicModelFamily, int gripNumber, SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.OutOfRange(gripNumber, 0, MaxGripNumber);
        
        // graphicModelFamily is not used, because leader moves go through the transformer in the
        // same way in both cases.
        MoveGripAtIndexInFamily(readAccess, leaderFamily, gripNumber, shift);
    }

    protected override void MoveGripAtIndexInFamily(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, int gripNumber, SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.OutOfRange(gripNumber, 0, MaxGripNumber);

        // After the range guard only 0 and 1 arrive here. The default branch keeps the switch
        // complete.
        switch (gripNumber)
        {
            case LeaderPositionGripNumber:
                // shift is passed by ref, so the transformer may change it. The changed value is
                // not read afterwards.
                _leaderTransformer.TransformLeaderPosition(readAccess, leaderFamily, ref shift);
                break;
            case ExtensionLinePositionGripNumber:
                _leaderTransformer.TransformExtensionLinePosition(readAccess, leaderFamily, ref shift);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(gripNumber), gripNumber, null);
        }
    }

    protected override GripGroup GetGripGroup(T facade, out IReadOnlyList<FamilyId> dependencies)
    {
        Guard.ThrowIf.Argument.IsNull(facade, nameof(facade));

        using IRepositoryReadConnection connection = _repository.ReadConnection();
        
        LeaderPositionParameters leaderGlobalPositions = _leaderTransformer.GetGlobalPositionsWithDependencies(connection, facade, out dependencies);

        // Array order matters: each index is the grip number that MoveGripAtIndexInFamily expects.
        return new GripGroup(
            new[]
            {
                leaderGlobalPositions.LeaderPosition3D,
                leaderGlobalPositions.ExtensionLinePosition3D
            });
    }
}
