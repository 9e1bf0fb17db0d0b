using Eldeza.AutomaticTraceRouting.DataDefinition;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.AutomaticTraceRouting.BasicData;

/// <summary>
/// Builds the drawing data of automatic trace routes from the products their elements stand for.
/// </summary>
public interface IConcurrentAutomaticTraceDrawingDataBuilder
{
    /// <summary>
    /// One result per route, in the routes' order.
    /// </summary>
    ConstantList<AutomaticTraceDrawingDataBuildResult> BuildDrawingData(ConstantList<AutomaticTraceRoute> traceRoutes);
}
