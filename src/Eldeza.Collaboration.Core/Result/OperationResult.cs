/*
 * Outcome of applying an operation: it either had no effect, or it carries a change description
 * and the revert info needed to undo it. Both constructors are internal. The parameterless one
 * gives a no-effect result, and the other needs both parts to be non-null. The getters throw
 * InvalidOperationException when HasEffect is false, so callers check HasEffect first.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Core.Result
{
    public sealed class OperationResult //не factory method, чтобы не лезли создавать экземпляры на кривых аргументах
    {
        private readonly ChangeDescription? _changeDescription;
        private readonly OperationRevertInfo? _revertInfo;

        internal OperationResult()
        {
            HasEffect = false;
        }

        internal OperationResult(ChangeDescription changeDescription, OperationRevertInfo revertInfo)
        {
            ThrowIf.Argument.IsNull(changeDescription, nameof(changeDescription));
            ThrowIf.Argument.IsNull(revertInfo, nameof(revertInfo));
            
            HasEffect = true;
            _changeDescription = changeDescription;
            _revertInfo = revertInfo;
        }
        
        /// <summary>
        /// The attribute lets nullable analysis treat both fields as non-null inside any branch
        /// where HasEffect is true.
        /// </summary>
        [MemberNotNullWhen(true, nameof(_changeDescription), nameof(_revertInfo))]
        public bool HasEffect { [MemberNotNullWhen(true, nameof(_changeDescription), nameof(_revertInfo))] get; }

        public ChangeDescription GetChangeDescription()
        {
            if(!HasEffect)
                throw new InvalidOperationException("Operation had no effect");
            
            // HasEffect is true only when the two-argument constructor ran, and that constructor
            // rejects nulls, so the field is set here.
            return _changeDescription!;
        }

        public OperationRevertInfo GetRevertInfo()
        {
            if(!HasEffect)
                throw new InvalidOperationException("Operation had no effect");

            return _revertInfo!;
        }
    }
}
