/*
 * Gathers the data for a conflict in which two concurrent operations each set a reference id. Each
 * side's operation is converted through one shared operation data provider. GetData validates its
 * arguments, resolves the local operation first and then the other one against the same read
 * access, and wraps the pair in a conflict data object. Apart from the injected provider the class
 * keeps no state between calls.
 */
#region Usings

using System.Diagnostics.CodeAnalysis;

using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.ModelsRepository.Connection;

using SetReferenceIdOperation
    = global::Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation;
using SetVsSetReferenceIdConflict
    = global::Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Reference.SetVsSetReferenceIdConflict;
using SetVsSetReferenceIdConflictData
    = global::Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Reference.SetVsSetReferenceIdConflictData;

#endregion

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.Reference
{
    /// <exclude />
    [Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(Eldeza.Core.Container.LifetimeScopes.IMergeSessionLifetimeTag))]
    [SuppressMessage("ReSharper", "UnusedType.Global", Justification = "Will be registered in DI")]
    internal sealed class ConcurrentSetVsSetReferenceIdConflictDataProvider
        : IConcurrentSpecificMergeConflictDataProvider<SetVsSetReferenceIdConflict, SetVsSetReferenceIdConflictData>
    {
        #region Fields

        /// <summary>
        /// Converts a single reference-id operation into its data, and serves both sides of the
        /// conflict.
        /// </summary>
        private readonly Ops.IConcurrentSpecificOperationDataProvider<SetReferenceIdOperation, SetReferenceIdOperationData> _operationDataProvider;

        #endregion

        #region Constructors

        public ConcurrentSetVsSetReferenceIdConflictDataProvider(Ops.IConcurrentSpecificOperationDataProvider<SetReferenceIdOperation, SetReferenceIdOperationData> operationDataProvider)
        {
            // A missing provider fails at construction rather than on the first GetData call.
            Guard.ThrowIf.Argument.IsNull(operationDataProvider, nameof(operationDataProvider));
            _operationDataProvider = operationDataProvider;
        }

        #endregion

        #region Public methods

        [SuppressMessage("ReSharper", "ConvertToLocalFunction", Justification = "Closure overhead")]
        public SetVsSetReferenceIdConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsSetReferenceIdConflict conflict)
        {
            // Both arguments are checked before any provider call, so a null never reaches the
            // operation data provider.
            Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            SetReferenceIdOperationData localOperationData = _operationDataProvider.GetData(conflict.LocalOperation, readAccess);
            SetReferenceIdOperationData otherOperationData = _operationDataProvider.GetData(conflict.OtherOperation, readAccess);

            // The order of the arguments matters: local data goes first and the other operation's
            // data second, matching the two sides of the conflict.
            return new SetVsSetReferenceIdConflictData(localOperationData, otherOperationData);
        }

        #endregion
    }
}
