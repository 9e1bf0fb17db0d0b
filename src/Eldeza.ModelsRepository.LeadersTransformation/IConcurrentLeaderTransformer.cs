using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.LeadersTransformation
{
    /// <summary>
    /// Keeps a leader's stored (local) positions consistent with its binding to a product instance and its owner
    /// view's camera: binds, rebinds, moves and transforms leaders by their global positions.
    /// </summary>
    public interface IConcurrentLeaderTransformer
    {
        /// <summary>
        /// Binds the leader to the instance, keeping the leader's current global positions.
        /// </summary>
        void BindLeaderPositionToProductInstance<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily,
            LeaderPositionBindingKind bindingKind, ProductInstanceId productInstanceIdToBind) where T : class, ILeaderBase;

        /// <summary>
        /// Binds the leader to the instance and stores the given global positions against it.
        /// </summary>
        void BindLeaderPositionToProductInstance<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily,
            LeaderPositionBindingKind bindingKind, ProductInstanceId productInstanceIdToBind,
            in LeaderPositionParameters globalPositionParameters) where T : class, ILeaderBase;

        /// <summary>
        /// Changes the binding kind; a bound leader keeps its global positions.
        /// </summary>
        void SetPositionBindingKind<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily,
            LeaderPositionBindingKind newBindingKind) where T : class, ILeaderBase;

        /// <summary>
        /// Stores the given global positions as the leader's local ones under its current binding.
        /// </summary>
        void SetGlobalPositions<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily,
            in LeaderPositionParameters globalPositionParameters) where T : class, ILeaderBase;

        /// <summary>
        /// Moves the whole leader by the model transformation from the bound instance's initial transformation.
        /// </summary>
        void TransformWholeLeader<T>(IRepositoryReadAccess readAccess, TransformationMatrix initialBoundInstanceTransformation,
            PredefinedFamily<T> leaderFamily, TransformationMatrix modelTransformation) where T : class, ILeaderBase;

        /// <summary>
        /// The leader's global positions, with the families they depend on (the bound instance's, the isometric owner view).
        /// </summary>
        LeaderPositionParameters GetGlobalPositionsWithDependencies(IRepositoryReadAccess readAccess, ILeaderBase leader,
            out IReadOnlyList<FamilyId> dependencies);

        /// <summary>
        /// Shifts the leader's point by the model shift.
        /// </summary>
        void TransformLeaderPosition<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily,
            in SpaceVector modelShift) where T : class, ILeaderBase;

        /// <summary>
        /// Shifts the leader's extension line by the model shift.
        /// </summary>
        void TransformExtensionLinePosition<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily,
            in SpaceVector modelShift) where T : class, ILeaderBase;
    }
}
