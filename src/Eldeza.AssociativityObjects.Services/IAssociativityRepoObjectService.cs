/*
 * Defines a service contract for moving selected product instances or families, listing objects
 * connected to a selection and checking the previous move's data, plus named movement outcome
 * values.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.AssociativityObjects.Services
{
    public interface IAssociativityRepoObjectService
    {
        #region Methods

        /// <summary>
        /// Both geometry arguments are passed as in parameters, so implementations receive
        /// read-only references.
        /// </summary>
        AssociativityMoveResult Move(ReadOnlyList<ProductInstanceOrFamilyId> selectionSet, in Position3D positionToMove, in SpaceVector offset);

        List<ProductInstanceOrFamilyId> GetConnectedObjects(ReadOnlyList<ProductInstanceOrFamilyId> selectionSet);

        bool IsPreviousMoveOnSameData();

        #endregion
    }

    public enum MovementStatus
    {
        Success,
        Invalid,
        DataMissing,
        MovingUnconnectedObject
    }
}
