/*
 * Event arguments carrying one specification view id, fixed at construction.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Specification;

public sealed class SpecificationOpenedEventArgs(ViewId specificationViewId) : EventArgs
{
    public ViewId SpecificationViewId { get; } = specificationViewId;
}
