/*
 * Code-behind of a window where the user picks one of several automatic trace variants and sorts
 * them by a metric. The variants are shown through a ListCollectionView whose CustomSort comes
 * from the comparer provider, keyed by the active sort button's metric and the current order.
 * Clicking the active button flips the order, while clicking another button makes it active in
 * ascending order. Changes to SelectedVariant are pushed into the view model, and Escape, Cancel
 * or Apply record whether the selection was canceled before closing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting;
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Eldeza.CadAutomaticTraceRouting.Commands.Views.Utils;
using Eldeza.Core;
using Eldeza.WPF.Controls.CadInteractiveWindowBase;

namespace Eldeza.CadAutomaticTraceRouting.Commands.Views
{
	public sealed partial class SelectAutomaticTraceVariantWindow : CadInteractiveWindowBase
	{
		public static readonly DependencyProperty VariantsSortingOrderProperty = DependencyProperty.Register(
			nameof(VariantsSortingOrder),
			typeof(SortingOrder),
			typeof(SelectAutomaticTraceVariantWindow),
			new PropertyMetadata(SortingOrder.ByAscending)
		);

		public static readonly DependencyProperty SelectedVariantProperty = DependencyProperty.Register(
			nameof(SelectedVariant),
			typeof(AutomaticTraceVariantViewModel),
			typeof(SelectAutomaticTraceVariantWindow),
			new PropertyMetadata(default(AutomaticTraceVariantViewModel), SelectedVariantPropertyChangedCallback)
		);

		private readonly IConcurrentAutomaticTraceVariantComparerProvider _variantComparerProvider;
		private readonly ListCollectionView _variantsView;


		/// <summary>
		/// DataContext is set in the constructor to the view model passed in; before that
		/// assignment this property would yield null.
		/// </summary>
		private IConcurrentSelectAutomaticTraceVariantViewModel SelectVariantViewModel =>
			(IConcurrentSelectAutomaticTraceVariantViewModel) DataContext;

		/// <summary>
		/// Null only until the constructor assigns ActiveSortVariantsButton, which the non-null
		/// getter relies on.
		/// </summary>
		private SortAutomaticTraceVariantsButton? _activeSortVariantsButton;

		internal SelectAutomaticTraceVariantWindow(
			IConcurrentSelectAutomaticTraceVariantViewModel selectAutomaticTraceVariantViewModel,
			IConcurrentAutomaticTraceVariantComparerProvider variantComparerProvider,
			IConcurrentRootWindowHandleProvider handleProvider)
			: base(handleProvider)
		{
			Guard.ThrowIf.Argument.IsNull(selectAutomaticTraceVariantViewModel);
			Guard.ThrowIf.Argument.IsNull(variantComparerProvider);
			Guard.ThrowIf.Argument.IsNull(handleProvider);

			InitializeComponent();

			_variantComparerProvider = variantComparerProvider;
			// The view wraps a list copied from TraceVariants at this moment, so later changes to
			// the view model's collection are not shown.
			_variantsView = new ListCollectionView(selectAutomaticTraceVariantViewModel.TraceVariants.ToList());

			// DataContext must be set before SelectedVariant below, because the property-changed
			// callback writes through SelectVariantViewModel.
			DataContext = selectAutomaticTraceVariantViewModel;

			// The active button has to be set before SortVariants, which reads its metric. The
			// setter also checks the button and resets the order to ascending.
			ActiveSortVariantsButton = SortVariantsButtonsPanel.DefaultSortButton;
			SortVariants();
			// The initial selection is the first variant in sorted order, or null when there are
			// no variants.
			SelectedVariant = (AutomaticTraceVariantViewModel?) _variantsView.FirstOrDefault();
		}

		public SortingOrder VariantsSortingOrder
		{
			get => (SortingOrder)GetValue(VariantsSortingOrderProperty);
			private set => SetValue(VariantsSortingOrderProperty, value);
		}

		internal AutomaticTraceVariantViewModel? SelectedVariant
		{
			get => (AutomaticTraceVariantViewModel?) GetValue(SelectedVariantProperty);
			set => SetValue(SelectedVariantProperty, value);
		}

		public ICollectionView VariantsView => _variantsView;


		private SortAutomaticTraceVariantsButton ActiveSortVariantsButton
		{
			get => _activeSortVariantsButton!;

			[MemberNotNull(nameof(_activeSortVariantsButton))]
			set
			{
				_activeSortVariantsButton = value;
				_activeSortVariantsButton.IsChecked = true;
				// Every newly activated button starts in ascending order, whatever order the
				// previous button had.
				VariantsSortingOrder = SortingOrder.ByAscending;
			}
		}

		protected override void OnContentRendered(EventArgs e)
		{
			Guard.ThrowIf.Argument.IsNull(e);

			base.OnContentRendered(e);

			// Focus moves to the variants list once the content is drawn.
			VariantsListBox?.Focus();
		}

		private static void SelectedVariantPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var myProperties = (SelectAutomaticTraceVariantWindow)d;

			// A null new value is ignored, so the view model keeps its previous
			// SelectedTraceVariant.
			if (e.NewValue is AutomaticTraceVariantViewModel newTraceRouteVariant)
			{
				myProperties.SelectVariantViewModel.SelectedTraceVariant = newTraceRouteVariant;
			}
		}

		private void SortVariantsButton_OnClick(object sender, RoutedEventArgs e)
		{
			// Only clicks whose original source is a sort button are handled; clicks from any
			// other source are ignored.
			if (e.OriginalSource is not SortAutomaticTraceVariantsButton button)
			{
				return;
			}

			if (button == ActiveSortVariantsButton)
			{
				VariantsSortingOrder = VariantsSortingOrder switch
				{
					SortingOrder.ByAscending => SortingOrder.ByDescending,
					SortingOrder.ByDescending => SortingOrder.ByAscending,
					_ => throw new ArgumentOutOfRangeException(nameof(VariantsSortingOrder), VariantsSortingOrder, null)
				};
			}
			else
			{
				// The old button must be unchecked here because OnToggle in
				// SortAutomaticTraceVariantsButton does nothing. Check states therefore change
				// only through this window.
				ActiveSortVariantsButton.IsChecked = false;
				ActiveSortVariantsButton = button;
			}

			SortVariants();
		}

		private void SortVariants()
		{
			var comparer = _variantComparerProvider.GetComparer(ActiveSortVariantsButton.SortingMetric,
				VariantsSortingOrder);

			_variantsView.CustomSort = comparer;

			// Refresh re-applies the comparer so the list reorders at once.
			_variantsView.Refresh();
		}

		private void Window_OnKeyDown(object sender, KeyEventArgs keyEventArgs)
		{
			if (keyEventArgs.Key == Key.Escape)
			{
				SelectVariantViewModel.IsSelectionCanceled = true;
				Close();
			}
		}

		private void CancelButton_OnClick(object sender, RoutedEventArgs e)
		{
			SelectVariantViewModel.IsSelectionCanceled = true;
			Close();
		}

		private void ApplyButton_OnClick(object sender, RoutedEventArgs e)
		{
			// Only Apply clears the cancel flag; Escape and Cancel both set it before closing.
			SelectVariantViewModel.IsSelectionCanceled = false;
			Close();
		}
	}
}
