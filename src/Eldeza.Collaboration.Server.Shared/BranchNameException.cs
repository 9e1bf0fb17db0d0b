using System;
using System.Collections.Generic;

namespace Eldeza.Collaboration.Server.Shared
{
    /// <summary>
    ///     The collaboration server already holds branches with the names of the branches sent to it
    /// </summary>
    public sealed class BranchNameException : Exception
    {
        public BranchNameException(IReadOnlyList<string> branchesNames)
            : base(string.Join(", ", branchesNames))
        {
            Guard.ThrowIf.Argument.IsNull(branchesNames, nameof(branchesNames));

            BranchesNames = branchesNames;
        }

        /// <summary>
        ///     The names the server already holds
        /// </summary>
        public IReadOnlyList<string> BranchesNames { get; }
    }
}
