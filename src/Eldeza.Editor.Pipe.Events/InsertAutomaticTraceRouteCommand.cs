/*
 * Fallible repository command carrying an automatic trace route to insert. It also holds the
 * system and construction to use, the target view and a product id, and its output type is
 * EmptyOutput.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Pipe.Events;

public sealed class InsertAutomaticTraceRouteCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public InsertAutomaticTraceRouteCommand(
        AutomaticTraceRoute traceRoute,
        TraceSystemAndConstruction systemAndConstruction,
        ViewId viewId,
        ModelId productId
    )
    {
        // traceRoute is checked for null. systemAndConstruction is a struct, so a default value is
        // caught through IsInitialized. viewId and productId are stored without checks.
        Guard.ThrowIf.Argument.IsNull(traceRoute, nameof(traceRoute));
        Guard.ThrowIf.Argument.IsStructNotInitialized(systemAndConstruction.IsInitialized, nameof(systemAndConstruction));

        TraceRoute = traceRoute;
        SystemAndConstruction = systemAndConstruction;
        ViewId = viewId;
        ProductId = productId;
    }

    public AutomaticTraceRoute TraceRoute { get; }

    public TraceSystemAndConstruction SystemAndConstruction { get; }

    public ViewId ViewId { get; }

    public ModelId ProductId { get; }

    public string Name => Resources.Strings.InsertAutomaticTraceRouteCommand;
}
