/*
 * Event arguments naming one SpecificationType; ConcurrentSystemSpecificationController publishes
 * them with BySystem.
 */
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Specification;

public sealed class UpdateSpecificSpecificationEventArgs(SpecificationType specificationType) : EventArgs
{
    public SpecificationType SpecificationType { get; } = specificationType;
}
