using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.DataDefinition;

/// <summary>
/// A straight piece of a route: the trace product laid from its begin connection along the connection's
/// direction over the given length.
/// </summary>
public sealed class StraightElement
{
    public StraightElement(ProductId productId, in ConnectionPointParameters beginConnectionPoint, Length length)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(beginConnectionPoint.IsInitialized);

        ProductId = productId;
        BeginConnectionPoint = beginConnectionPoint;
        Length = length;
    }

    public ProductId ProductId { get; }

    public ConnectionPointParameters BeginConnectionPoint { get; }

    public Length Length { get; }
}
