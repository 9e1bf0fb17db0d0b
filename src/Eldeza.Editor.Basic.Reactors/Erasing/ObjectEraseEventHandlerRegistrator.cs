/*
 * Supplies container registrations for every type carrying ObjectEraseEventHandlerAttribute,
 * giving each a per-request registration at application lifetime.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors.Erasing;
using Eldeza.Functional;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

/// <summary>
///     Регистратор обработчиков для события удаления объектов <see cref="ObjectEraseEventHandlerAttribute" />.
/// </summary>
[CustomRegistrator]
internal sealed class ObjectEraseEventHandlerRegistrator
	: ICustomRegistrator<IApplicationLifetimeTag>
{
	public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(
		IEldezaTypesProvider typesProvider)
	{
		Guard.ThrowIf.Argument.IsNull(typesProvider);

		// Types pass through an assignability check against IObjectEraseEventHandler before being
		// wrapped, and ToList materializes the result once.
		return typesProvider.TypesWithAttribute<ObjectEraseEventHandlerAttribute>()
			.ThrowIfNotAssignableTo<IObjectEraseEventHandler>()
			.Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
			.ToList();
	}
}
