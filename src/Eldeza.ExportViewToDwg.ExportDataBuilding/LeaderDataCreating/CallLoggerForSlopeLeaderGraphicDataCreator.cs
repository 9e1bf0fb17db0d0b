using Eldeza.Interceptors;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating;

[InterceptorProxyClass(typeof(ILeaderDataCreator), typeof(InterceptorLoggingCustomizer))]
internal sealed partial class CallLoggerForSlopeLeaderGraphicDataCreator
{
}
