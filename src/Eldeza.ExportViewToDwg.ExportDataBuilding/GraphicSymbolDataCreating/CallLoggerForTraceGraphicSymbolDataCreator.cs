using Eldeza.Interceptors;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.GraphicSymbolDataCreating;

[InterceptorProxyClass(typeof(IGraphicSymbolDataCreator), typeof(InterceptorLoggingCustomizer))]
internal sealed partial class CallLoggerForTraceGraphicSymbolDataCreator
{
}
