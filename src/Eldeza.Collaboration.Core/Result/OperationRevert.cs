using Eldeza.Collaboration.Core.State;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Core.Result
{
    /// <summary>
    /// Takes its registry token at construction, putting this operation on top of the undo stack.
    /// </summary>
    internal sealed class OperationRevert : IOperationRevert
    {
        private readonly ConstantList<StateChangeRevert> _changeReverts;
        private readonly IOperationRevertRegistry _revertRegistry;
        private readonly RevertToken _token;

        internal OperationRevert(IOperationRevertRegistry revertRegistry, ConstantList<StateChangeRevert> stateChangeReverts)
        {
            // Rejects a default ConstantList, which has no backing storage.
            ThrowIf.Argument.IsStructNotInitialized(stateChangeReverts.IsValid, nameof(stateChangeReverts));
            ThrowIf.Argument.IsNull(revertRegistry, nameof(revertRegistry));
            
            _changeReverts = stateChangeReverts;
            _revertRegistry = revertRegistry;
            _token = _revertRegistry.RegisterNextOperation();
        }

        /// <summary>
        /// Takes the operation off the registry, which refuses while a later operation is not
        /// undone, then undoes its changes, the last change first.
        /// </summary>
        public void Revert()
        {
            _revertRegistry.DeregisterLastOperation(_token);
            for (var i = _changeReverts.Count - 1; i >= 0; i--)
                _changeReverts[i].Revert();
        }
    }
}
