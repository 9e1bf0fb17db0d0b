using System;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Core.State
{
    /// <summary>
    /// Undoes one change of the repository state.
    /// </summary>
    internal sealed class StateChangeRevert
    {
        private readonly Action _revert;

        public StateChangeRevert(Action revert)
        {
            ThrowIf.Argument.IsNull(revert, nameof(revert));

            _revert = revert;
        }

        /// <summary>
        /// Restores the state as it was before the change.
        /// </summary>
        public void Revert() => _revert();
    }
}
