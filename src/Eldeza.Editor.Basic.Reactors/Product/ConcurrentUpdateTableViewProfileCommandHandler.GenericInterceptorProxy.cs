namespace Eldeza.Editor.Basic.Reactors.Product;

using System.Diagnostics.CodeAnalysis;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.TableView;
using Prisarix.Common.Logging;

[Interceptors.InterceptorProxyClass<IConcurrentRepositoryCommandHandler<TableViewTranslationMap, UpdateTableViewProfileCommand>>]
internal sealed partial class ConcurrentUpdateTableViewProfileCommandHandler
{
}
