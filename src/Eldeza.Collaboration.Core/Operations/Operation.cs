/*
 * Abstract root of every operation. The internal Apply runs an operation against repository state
 * through a result builder, and IsOverlaps with GetOverlapHashCode back
 * OverlappedOperationComparer.
 */
using System;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Collaboration.Core.State;

namespace Eldeza.Collaboration.Core.Operations
{
    public abstract class Operation
    {
        protected internal Operation()
        {
        }

        internal abstract OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder);

        public abstract bool IsOverlaps(Operation other);

        public abstract int GetOverlapHashCode();

        public abstract Type GetNonGenericType();
    }
}
