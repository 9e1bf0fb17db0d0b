#pragma warning disable CS0108 // Hides inherited member; missing new keyword
using Eldeza.Interceptors;
using Prisarix.Scaffolding;

namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
	[InterceptorProxyClass]
	internal sealed partial class GuardFromConcurrentDisposeForConcurrentGraphicDetailsController
	{
	}
}
#pragma warning restore CS0108 // Hides inherited member; missing new keyword
