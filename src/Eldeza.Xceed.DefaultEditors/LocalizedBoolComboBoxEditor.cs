/*
 * Shows a bool property as a combo box of the localized Yes and No strings. The same converter
 * maps the bound bool to one of those strings and back, for both the value and the tooltip.
 */
using Eldeza.PropertyPage.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using System.Windows.Data;
using Eldeza.Xceed.DefaultEditors.Resources;

namespace Eldeza.Xceed.DefaultEditors
{
	public sealed class LocalizedBoolComboBoxEditor : ComboBoxEditor
	{
		protected override IValueConverter CreateValueConverter() => new LocalizedBoolConverter();

		protected override IValueConverter CreateTooltipConverter() => new LocalizedBoolConverter();

		/// <summary>
		/// Yes comes first and No second, and these strings must equal the converter's dictionary
		/// values so that ConvertBack can match the choice.
		/// </summary>
		protected override IEnumerable? CreateItemsSource(Type propertyType)
		{
			yield return Strings.Yes;
			yield return Strings.No;
		}
	}
}
