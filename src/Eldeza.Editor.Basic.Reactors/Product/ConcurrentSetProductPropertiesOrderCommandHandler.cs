namespace Eldeza.Editor.Basic.Reactors.Product;

using System.Diagnostics.CodeAnalysis;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

[Interceptors.InterceptorProxyClass<IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, SetProductPropertiesOrderCommand>>]
internal sealed partial class ConcurrentSetProductPropertiesOrderCommandHandler
{
}
