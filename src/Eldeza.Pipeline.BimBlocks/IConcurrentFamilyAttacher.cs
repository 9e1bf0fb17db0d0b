using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.FamiliesAttaching;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Decides for a product instance which families to attach and detach.
/// </summary>
public interface IConcurrentFamilyAttacher : IConcurrentCalculationBlock<ProductInstanceId, IAttachableFamilyProcessingContext>
{
}
