/*
 * Registers nothing with the container. GetRegistrations is used only to run the static
 * constructors of every type marked with GeneratedDescriptionImplementationAttribute while
 * application lifetime registrations are gathered.
 */
using System;
using System.Collections.Generic;
using Eldeza.Container;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

[CustomRegistrator]
#pragma warning disable CA1052
internal sealed class GeneratedDescriptionsRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
#pragma warning restore CA1052
{
	#region ICustomRegistrator Members

	public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
	{
		ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));
		foreach (var type in typesProvider.TypesWithAttribute<GeneratedDescriptionImplementationAttribute>())
		{
			// RunClassConstructor does nothing for a type whose static constructor has already
			// run, so repeated calls have no further effect.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
		}

		return Array.Empty<IRegistration<IApplicationLifetimeTag>>();
	}

	#endregion
}
