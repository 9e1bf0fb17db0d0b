/*
 * Collects the data for a conflict between two concurrent set-value operations. GetData checks
 * both arguments, then asks one injected operation data provider for the local operation's data
 * and afterwards for the other operation's data. It combines the two results into the conflict
 * data. The logging wrapper in this namespace names this class's GetData in its entries.
 */
#region Usings

using System.Diagnostics.CodeAnalysis;

using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.ModelsRepository.Connection;

using SetValueOperation
    = global::Eldeza.Collaboration.Core.Operations.SetValueOperation;
using SetVsSetValueConflict
    = global::Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value.SetVsSetValueConflict;
using SetVsSetValueConflictData
    = global::Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value.SetVsSetValueConflictData;

#endregion

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.Value
{
    /// <exclude />
    [Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(Eldeza.Core.Container.LifetimeScopes.IMergeSessionLifetimeTag))]
    [SuppressMessage("ReSharper", "UnusedType.Global", Justification = "Will be registered in DI")]
    internal sealed class ConcurrentSetVsSetValueConflictDataProvider
        : IConcurrentSpecificMergeConflictDataProvider<SetVsSetValueConflict, SetVsSetValueConflictData>
    {
        #region Fields

        /// <summary>
        /// Shared by both sides of the conflict, so both operations are converted by the same
        /// provider with the same read access.
        /// </summary>
        private readonly Ops.IConcurrentSpecificOperationDataProvider<SetValueOperation, SetValueOperationData> _operationDataProvider;

        #endregion

        #region Constructors

        public ConcurrentSetVsSetValueConflictDataProvider(Ops.IConcurrentSpecificOperationDataProvider<SetValueOperation, SetValueOperationData> operationDataProvider)
        {
            // A missing provider is rejected at construction time.
            Guard.ThrowIf.Argument.IsNull(operationDataProvider, nameof(operationDataProvider));
            _operationDataProvider = operationDataProvider;
        }

        #endregion
        #region Public methods

        [SuppressMessage("ReSharper", "ConvertToLocalFunction", Justification = "Closure overhead")]
        public SetVsSetValueConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsSetValueConflict conflict)
        {
            // conflict is checked before readAccess, so when both are null the error names
            // conflict.
            Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            var localOperationData = _operationDataProvider.GetData(conflict.LocalOperation, readAccess);

            // Resolved after the local operation, so if this call throws, the local data already
            // obtained is dropped.
            var otherOperationData = _operationDataProvider.GetData(conflict.OtherOperation, readAccess);

            // Local data goes first and the other operation's data second.
            return new SetVsSetValueConflictData(localOperationData, otherOperationData);
        }

        #endregion
    }

}
