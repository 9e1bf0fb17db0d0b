using System;
using System.Globalization;
using System.Windows.Data;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer.Views;

/// <summary>
/// Преобразователь значения элемента дерева в массив значений.
/// </summary>
public sealed class RepositoryItemConverter : IValueConverter
{
	/// <summary>
	/// Преобразует значение.
	/// </summary>
	/// <param name="value">Значение.</param>
	/// <param name="targetType">Тип данных преобразования.</param>
	/// <param name="parameter">Дополнительный параметр преобразования.</param>
	/// <param name="culture">Языковые данные преобразования.</param>
	/// <returns>Результат преобразования; <see langword="null"/>, если параметр <paramref name="value"/> содержит пустую ссылку.</returns>
	public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
		=> value is not null ? (object)new[] { (RepositoryItem)value } : null;

	/// <summary>
	/// Преобразует значение обратно.
	/// </summary>
	/// <param name="value">Значение.</param>
	/// <param name="targetType">Тип данных преобразования.</param>
	/// <param name="parameter">Дополнительный параметр преобразования.</param>
	/// <param name="culture">Языковые данные преобразования.</param>
	/// <returns>Результат преобразования.</returns>
	/// <exception cref="NotSupportedException">Данный метод стандартно не поддерживается.</exception>
	public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
		=> throw new NotSupportedException();
}
