/*
 * Builds container registrations for context menu handlers. GetRegistrations takes every type the
 * types provider reports as carrying CadContextMenuHandlerAttribute. It lets
 * ThrowIfNotAssignableTo enforce that those types implement IEditorUIContextMenu, then wraps each
 * one in a per-request registration for the application lifetime tag.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.CadPlatform.MenuCommands.Attributes;

namespace Eldeza.CadPlatform.MenuCommands
{
	[CustomRegistrator]
	[DocumentClass("Регистратор классов, отвечающих за отображения контекстного меню редактора.")]
	internal sealed class CadContextMenuHandlerRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
	{
		public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
		{
			Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));
			var types = typesProvider.TypesWithAttribute<CadContextMenuHandlerAttribute>()
				.ThrowIfNotAssignableTo<IEditorUIContextMenu>();
			// ToList runs the query once, so the returned list doesn't redo the type scan on each
			// enumeration; an empty scan gives an empty list.
			return types.Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type)).ToList();
		}
	}
}
