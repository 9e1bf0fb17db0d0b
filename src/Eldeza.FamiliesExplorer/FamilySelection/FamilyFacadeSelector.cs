/*
 * Shows a modal family picker and returns the family the user confirmed. Each call opens a child
 * lifetime and asks the factory for a view model over the current actual family facades. It then
 * shows the window on an owner and reads the selection back only when the dialog was confirmed.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.FamiliesExplorer.FamilySelection {
	using Core.Container.Attributes;
	using Core.Container.LifetimeScopes;
	using Container;
	using JetBrains.Annotations;
	using ModelsRepository.BasicData;
	using Core.Wpf;
	using Interfaces;


	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class FamilyFacadeSelector : IFamilyFacadeSelector {
		[NotNull]
		private readonly ILifetime _lifetime;

		[NotNull]
		private readonly IModalWindowService _modalWindowService;

		[NotNull]
		private readonly IConcurrentActualFamilyFacadesDataProvider _actualFamilyFacadesDataProvider;

		[NotNull]
		private readonly IFactory<IEnumerable<IFamilyFacadeData>, ISelectFamilyViewModel> _viewModelFactory;

		public FamilyFacadeSelector(
				[NotNull] ILifetime lifetime,
				[NotNull] IModalWindowService modalWindowService,
				[NotNull] IConcurrentActualFamilyFacadesDataProvider actualFamilyFacadesDataProvider,
				[NotNull] IFactory<IEnumerable<IFamilyFacadeData>, ISelectFamilyViewModel> viewModelFactory) {
			Guard.ThrowIf.Argument.IsNull(viewModelFactory, nameof(viewModelFactory));
			Guard.ThrowIf.Argument.IsNull(actualFamilyFacadesDataProvider, nameof(actualFamilyFacadesDataProvider));
			Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
			Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

			_lifetime = lifetime;
			_modalWindowService = modalWindowService;
			_actualFamilyFacadesDataProvider = actualFamilyFacadesDataProvider;
			_viewModelFactory = viewModelFactory;
		}

		/// <summary>
		/// Returns true only when the dialog result is true and the view model has a family
		/// selected. A null dialog result counts as a cancel. The view model is created inside the
		/// child lifetime, which is disposed before the method returns.
		/// </summary>
		public bool TrySelect([MaybeNullWhen(false)] out IFamilyFacadeData familyFacadeData) {
			familyFacadeData = null;
			using (var lifetime = _lifetime.CreateLifetime()) {
				var viewModel =
						_viewModelFactory.Create(
								lifetime,
								_actualFamilyFacadesDataProvider.GetActualFamilyFacadesData().Values);
				var view = new SelectFamilyWindow(viewModel);
				if (_modalWindowService.ShowDialogOnOwner(view).GetValueOrDefault()) {
					familyFacadeData = viewModel.SelectedFamilyFacadeData;
				}

				return !(familyFacadeData is null);
			}
		}
	}
}
