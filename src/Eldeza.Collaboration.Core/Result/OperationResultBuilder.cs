/*
 * Collects state-change reverts while an operation's Apply runs and turns them into a single
 * OperationResult. Apply appends a revert after each change, then calls Build or
 * BuildNoEffectResult once; appending or building again on the same instance throws. Build wraps
 * the reverts in an OperationRevert, which registers a new token with the registry, and pairs it
 * with forward and revert event descriptions. Fallback undoes whatever was appended, last first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.Core.State;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Core.Result
{
    /// <summary>
    /// Copies of this struct share the reverts list and the registry, but each copy has its own
    /// _resultBuilt flag.
    /// </summary>
    internal ref struct OperationResultBuilder //отдается в аргумент, отсюда ref struct
    {
        private bool _resultBuilt;
        /// <summary>
        /// The list is supplied by the caller and filled in place, so the caller sees every
        /// appended revert.
        /// </summary>
        private readonly List<StateChangeRevert> _reverts;
        private readonly IOperationRevertRegistry _operationRevertRegistry;

        internal OperationResultBuilder(IOperationRevertRegistry operationRevertRegistry, List<StateChangeRevert> reverts)
        {
            ThrowIf.Argument.IsNull(operationRevertRegistry, nameof(operationRevertRegistry));
            ThrowIf.Argument.IsNull(reverts, nameof(reverts));
            
            _operationRevertRegistry = operationRevertRegistry;
            _reverts = reverts;
            _resultBuilt = false;
        }
        
        public OperationResultBuilder AppendRevert(StateChangeRevert revert)
        {
            ThrowIf.Argument.IsNull(revert, nameof(revert));
            ThrowIfBuilt();
            
            _reverts.Add(revert);
            // Returning the builder lets Apply chain two AppendRevert calls, as
            // AddReferenceIdToCollectionOperation does.
            return this;
        }
        
        public OperationResult Build(EventArgs eventOnOperationApplied, EventArgs eventOnOperationReverted, DataTypeId? dataTypeId = null)
        {
            ThrowIf.Argument.IsNull(eventOnOperationApplied, nameof(eventOnOperationApplied));
            ThrowIf.Argument.IsNull(eventOnOperationReverted, nameof(eventOnOperationReverted));
            ThrowIfBuilt();
            
            _resultBuilt = true;
            
            var forwardEventDescription = new ChangeDescription(eventOnOperationApplied, dataTypeId);

            var revertEventDescription = new ChangeDescription(eventOnOperationReverted, dataTypeId);
            // Constructing OperationRevert calls RegisterNextOperation, so each Build pushes one
            // token onto the registry stack.
            var revert = new OperationRevert(_operationRevertRegistry, _reverts.ToConstantList());

            var revertInfo = new OperationRevertInfo(revertEventDescription, revert);
            
            return new OperationResult(forwardEventDescription, revertInfo);
        }

        public OperationResult BuildNoEffectResult()
        {
            ThrowIfBuilt();
            
            // The flag is set before the check, so a call that throws still counts as a build.
            _resultBuilt = true;
            // A no-effect result must have recorded no change. For example, a single appended
            // revert makes this throw with a count of 1.
            if(_reverts.Any())
                throw new InvalidOperationException($"Operation can't has no effect since there is {_reverts.Count} reverts");
            
            return new OperationResult();
        }

        /// <summary>
        /// Undoes the collected reverts without producing a result. The OperationRevert registers a
        /// token and Revert removes it straight away, so the registry stack ends as it began.
        /// Reverts A then B are undone as B then A, and the list is emptied.
        /// </summary>
        internal void Fallback()
        {
            var revert = new OperationRevert(_operationRevertRegistry, _reverts.ToConstantList());
            revert.Revert();
            _reverts.Clear();
        }

        private void ThrowIfBuilt()
        {
            if(_resultBuilt)
                throw new InvalidOperationException("Result was already built");
        }
    }
}
