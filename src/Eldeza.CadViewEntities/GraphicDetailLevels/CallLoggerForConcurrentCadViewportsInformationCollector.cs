#pragma warning disable CS0108 // Hides inherited member; missing new keyword
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Collections.Immutable;

namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
	[InterceptorProxyClass]
	public sealed partial class CallLoggerForConcurrentCadViewportsInformationCollector
	{
	}
}
#pragma warning restore CS0108 // Hides inherited member; missing new keyword
