/*
 * Scans the provider's types and maps each one carrying a CadDbEntityInheritorAttribute to that
 * attribute's menu handler types. It then turns the map into a constant dictionary and returns it,
 * inside a provider, as one instance registration.
 */
using System;
using Eldeza.CadPlatform.CadObjectInheritors.Attributes;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors
{
	[CustomRegistrator]
	internal sealed class CadDbEntityInheritorsProviderRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
	{
		public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
		{
			Guard.ThrowIf.Argument.IsNull(typesProvider);

			var builder = ConstantDictionary.CreateBuilder<Type, IReadOnlyList<Type>>();
			foreach (var type in typesProvider.Types)
			{
				// Types without the attribute are skipped; more than one matching attribute on a
				// type makes this call throw AmbiguousMatchException.
				var attribute = type.GetCustomAttribute<CadDbEntityInheritorAttribute>();
				if (attribute != null)
					builder.Add(type, attribute.MenuHandlers);
			}

			var instanceRegistration =
				new InstanceRegistration<IApplicationLifetimeTag>(
					new ConcurrentCadDbEntityInheritorsProvider(builder.MoveToConstant()));

			// There is always exactly one registration, even when no type was marked.
			return
				new[]
				{
					instanceRegistration
				};
		}
	}
}
