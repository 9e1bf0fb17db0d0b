/*
 * Stack-only factory that turns a palette set descriptor into a PaletteSet. Provide asks the
 * cached delegate factory for the delegate belonging to the descriptor. It then pairs that
 * delegate with the same palette manager this factory was built with, so the PaletteSet and its
 * delegate work on one manager.
 */
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.CadInterop.CadPalettes;

namespace Eldeza.CadPlatform.Palettes
{
	public readonly ref struct PaletteSetCachedFactory
	{
		private readonly CadPaletteManager _paletteManager;
		private readonly IPaletteSetDelegateCachedFactory _paletteSetDelegateFactory;

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для конструирования.")]
		public PaletteSetCachedFactory(CadPaletteManager paletteManager,
			IPaletteSetDelegateCachedFactory paletteSetDelegateFactory)
		{
			Guard.ThrowIf.Argument.IsNull(paletteSetDelegateFactory, nameof(paletteSetDelegateFactory));
			_paletteManager = paletteManager;
			_paletteSetDelegateFactory = paletteSetDelegateFactory;
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для получения экземпляра PaletteSet.")]
		public PaletteSet Provide(IConcurrentPaletteSetDescriptor paletteSetDescriptor)
		{
			Guard.ThrowIf.Argument.IsNull(paletteSetDescriptor, nameof(paletteSetDescriptor));
			var paletteSetDelegate = _paletteSetDelegateFactory.Provide(_paletteManager, paletteSetDescriptor);
			// A new PaletteSet value is made on every call; any reuse of delegates is up to the
			// delegate factory, not this struct.
			return new PaletteSet(_paletteManager, paletteSetDelegate);
		}
	}
}
