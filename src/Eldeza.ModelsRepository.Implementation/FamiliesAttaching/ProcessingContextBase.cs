/*
 * Base for attach and detach contexts that makes applying idempotent. ApplyChanges runs the
 * subclass step once and ignores any later calls.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.FamiliesAttaching;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching;

[NeedDiagnosticLogging(DeepParameterInspection = true)]
internal abstract class ProcessingContextBase : IAttachableFamilyProcessingContext
{
    protected ProcessingContextBase(ProductInstanceId id)
    {
        ProductInstanceId = id;
    }

    public bool ChangesAlreadyApplied { get; private set; }

    protected ProductInstanceId ProductInstanceId { get; }

    public void ApplyChanges(RepositoryWriteAccess repositoryWriteAccess)
    {
        if (ChangesAlreadyApplied)
        {
            return;
        }

        ApplyChangesInternal(repositoryWriteAccess);

        // The flag is set only after the step returns. If the step throws, the flag stays false
        // and the next ApplyChanges tries again.
        ChangesAlreadyApplied = true;
    }

    protected abstract void ApplyChangesInternal(RepositoryWriteAccess repositoryWriteAccess);
}
