/*
 * Stack-only facade over one palette set. It pairs the host palette manager with a delegate and
 * forwards every query and command to that delegate, passing the manager along on each call.
 * Methods that take ids, names or views check them for null first. Nothing is cached here, so Id
 * and IsShowed read the delegate's values on each access.
 */
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.CadInterop.CadPalettes;

namespace Eldeza.CadPlatform.Palettes
{
	/// <summary>
	/// As a readonly ref struct it can't be boxed, stored in a class field or held across an await;
	/// obtain one from PaletteSetCachedFactory.Provide where it is needed.
	/// </summary>
	public readonly ref struct PaletteSet
	{
		private readonly CadPaletteManager _paletteManager;
		private readonly IPaletteSetDelegate _paletteSetDelegate;

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для конструирования.")]
		public PaletteSet(CadPaletteManager paletteManager, IPaletteSetDelegate paletteSetDelegate)
		{
			// Only the delegate is checked; the palette manager is stored as given.
			Guard.ThrowIf.Argument.IsNull(paletteSetDelegate, nameof(paletteSetDelegate));
			_paletteManager = paletteManager;
			_paletteSetDelegate = paletteSetDelegate;
		}

		[DocumentProperty("Идентификатор палитры.")]
		public PaletteSetId Id => _paletteSetDelegate.Id;

		[DocumentProperty("Свойство, говорящее о состоянии палитры.")]
		public bool IsShowed => _paletteSetDelegate.IsShowed;

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для восстановления и показа.")]
		public void RestoreAndShow()
		{
			_paletteSetDelegate.RestoreAndShow(_paletteManager);
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для восстановления.")]
		public void Restore()
		{
			_paletteSetDelegate.Restore(_paletteManager);
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для изменения отображаемой страницы.")]
		public void SetActivePalette(PaletteId paletteId)
		{
			// Null ids are refused here before the delegate is reached; the same check guards
			// GetPalette and DeletePalette.
			Guard.ThrowIf.Argument.IsNull(paletteId, nameof(paletteId));
			_paletteSetDelegate.SetActivePalette(_paletteManager, paletteId);
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для показа.")]
		public void Show()
		{
			_paletteSetDelegate.Show(_paletteManager);
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для скрытия.")]
		public void Hide()
		{
			_paletteSetDelegate.Hide(_paletteManager);
		}

		[DocumentMethod(DocumentationProviderType.StateContent,
			"Метод для переключения на вкладку и поднеия над остальными.")]
		public void BringToTop()
		{
			_paletteSetDelegate.BringToTop(_paletteManager);
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для создания вкладки.")]
		public IPalette CreatePalette(string name, IPaletteView paletteView)
		{
			// Both arguments are checked before the delegate sees them, the view first, so a call
			// with both null reports paletteView.
			Guard.ThrowIf.Argument.IsNull(paletteView, nameof(paletteView));
			Guard.ThrowIf.Argument.IsNull(name, nameof(name));
			return _paletteSetDelegate.CreatePalette(_paletteManager, name, paletteView);
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для получения вкладки.")]
		public IPalette? GetPalette(PaletteId id)
		{
			Guard.ThrowIf.Argument.IsNull(id, nameof(id));
			return _paletteSetDelegate.GetPalette(_paletteManager, id);
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для удаления вкладки вкладки.")]
		public void DeletePalette(PaletteId paletteId)
		{
			Guard.ThrowIf.Argument.IsNull(paletteId, nameof(paletteId));
			_paletteSetDelegate.DeletePalette(_paletteManager, paletteId);
		}
	}
}
