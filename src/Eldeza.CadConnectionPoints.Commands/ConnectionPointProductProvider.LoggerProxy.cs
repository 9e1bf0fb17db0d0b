using Eldeza.Interceptors;

namespace Eldeza.CadConnectionPoints.Commands;

[InterceptorProxyClass]
public sealed partial class CallLoggerForConnectionPointProductProvider
{
}
