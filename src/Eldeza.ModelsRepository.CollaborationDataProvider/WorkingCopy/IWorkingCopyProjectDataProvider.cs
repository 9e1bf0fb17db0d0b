/*
 * Exposes the current commit id as a property that callers can both read and set.
 */
#region Using directives

using Eldeza.Collaboration.VCS;

#endregion

namespace Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy
{
    internal interface IWorkingCopyProjectDataProvider
    {
        CommitId CurrentCommitId { get; set; }
    }
}
