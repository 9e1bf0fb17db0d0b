/*
 * Toggle button that carries the metric a click should sort the variant list by, with trace length
 * as the default.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

namespace Eldeza.CadAutomaticTraceRouting.Commands.Views
{
	internal sealed class SortAutomaticTraceVariantsButton : ToggleButton
	{
		public static readonly DependencyProperty SortingMetricProperty = DependencyProperty.Register(
			nameof(SortingMetric),
			typeof(AutomaticTraceVariantMetric),
			typeof(SortAutomaticTraceVariantsButton),
			new PropertyMetadata(AutomaticTraceVariantMetric.TraceLength)
		);

		public AutomaticTraceVariantMetric SortingMetric
		{
			get => (AutomaticTraceVariantMetric)GetValue(SortingMetricProperty);
			set => SetValue(SortingMetricProperty, value);
		}

		/// <summary>
		/// Left empty so a click does not flip IsChecked by itself; the variant window checks and
		/// unchecks these buttons.
		/// </summary>
		protected override void OnToggle()
		{
		}
	}
}
