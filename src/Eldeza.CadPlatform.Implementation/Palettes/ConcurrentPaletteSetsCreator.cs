/*
 * Prepares every registered palette set when the application starts. Each descriptor is first
 * passed to the palette-set factory of the environment given to OnInitialize. An action is then
 * sent through the concurrent context executor; it passes the same descriptors to the factory of
 * the environment it receives and hides each set whose IsShowed is false. OnDeinitialize does
 * nothing.
 */
#nullable disable
#region Предупреждения компилятора
#pragma warning disable CS0108
#endregion
using System.Collections.Generic;
using System.Collections.Immutable;
using Eldeza.CadPlatform.Palettes;
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Prisarix.Common.Guard;
using Eldeza.Core.Container;

#nullable disable
namespace Eldeza.CadPlatform.Implementation.Palettes
{
	[ApplicationLifetimeReactor]
	internal sealed class ConcurrentPaletteSetsCreator : IConcurrentApplicationLifetimeReactor
	{
		private readonly IReadOnlyList<IConcurrentPaletteSetDescriptor> _paletteSetDescriptors;
		private readonly IConcurrentCadContextExecutor _contextExecutor;
		public ConcurrentPaletteSetsCreator(IReadOnlyList<IConcurrentPaletteSetDescriptor> paletteSetDescriptors, IConcurrentCadContextExecutor contextExecutor)
		{
			Guard.ThrowIf.Argument.IsNull(paletteSetDescriptors, nameof(paletteSetDescriptors));
			Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
			_paletteSetDescriptors = paletteSetDescriptors;
			_contextExecutor = contextExecutor;
		}

		public void OnInitialize(CadEnvironment environment, ExtendedCadEnvironment extendedCadEnvironment)
		{
			// Rejects a default, uninitialized environment struct before its factory is touched.
			Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
			foreach (var paletteSetDescriptor in _paletteSetDescriptors)
				environment.PaletteSetCachedFactory.Provide(paletteSetDescriptor);
			// The first loop finishes before this action is sent. The action uses its own env
			// argument, so its loop works on env rather than on the environment captured from
			// OnInitialize.
			_contextExecutor.SendIgnoringStop(new CadEnvironmentAction(env =>
			{
				foreach (var paletteSetDescriptor in _paletteSetDescriptors)
				{
					var paletteSet = env.PaletteSetCachedFactory.Provide(paletteSetDescriptor);
					if (!paletteSet.IsShowed)
						paletteSet.Hide();
				}
			}));
		}

		public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment) { }
	}
}
