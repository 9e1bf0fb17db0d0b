#pragma warning disable CS0108 // Hides inherited member; missing new keyword
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
	[InterceptorProxyClass]
	internal sealed partial class CallLoggerForConcurrentGraphicDetailsController
	{
	}
}
#pragma warning restore CS0108 // Hides inherited member; missing new keyword
