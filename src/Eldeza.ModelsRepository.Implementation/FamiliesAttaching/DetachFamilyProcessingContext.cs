/*
 * Detach context for one product instance. When its changes are applied through write access, it
 * removes the transient TFamily family from that instance and clears its transient values.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching;

[NeedDiagnosticLogging(DeepParameterInspection = true)]
internal sealed class DetachFamilyProcessingContext<TFamily> : ProcessingContextBase, IDetachFamilyProcessingContext<TFamily>
    where TFamily : class, IPredefinedFamilyFacade, ISingleFamilyFacade
{
    public DetachFamilyProcessingContext(ProductInstanceId id)
        : base(id)
    {
    }

    protected override void ApplyChangesInternal(RepositoryWriteAccess repositoryWriteAccess)
    {
        // If the id is not found in the repository, nothing happens, yet the base class still
        // marks the changes as applied.
        if (repositoryWriteAccess.TryGetProductInstance(ProductInstanceId, out var productInstance))
        {
            productInstance.RemoveTransientFamilyAndClearTransientValues<TFamily>();
        }
    }
}
