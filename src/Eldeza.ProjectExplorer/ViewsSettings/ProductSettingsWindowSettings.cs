using System;

namespace Eldeza.ProjectExplorer.ViewsSettings;

/// <summary>
/// Настройки окна параметров изделия.
/// </summary>
internal sealed class ProductSettingsWindowSettings : IEquatable<ProductSettingsWindowSettings>
{
	/// <summary>
	/// Значение высоты списка параметров по умолчанию.
	/// </summary>
	internal const double DefaultOptionListHeight = 376.5;

	/// <summary>
	/// Возвращает или задает значение высоты списка параметров.
	/// </summary>
	public double OptionListHeight { get; set; }

	/// <summary>
	/// Определяет, равны ли настройки другим настройкам.
	/// </summary>
	/// <param name="other">Другие настройки.</param>
	/// <returns><see langword="true"/>, если настройки равны; иначе <see langword="false"/>.</returns>
	public bool Equals(ProductSettingsWindowSettings? other)
	{
		if (other is null)
		{
			return false;
		}

		if (ReferenceEquals(this, other))
		{
			return true;
		}

		// Equality compares only OptionListHeight, using double.Equals. Two NaN heights are
		// therefore equal.
		return OptionListHeight.Equals(other.OptionListHeight);
	}

	/// <summary>
	/// Определяет, равны ли настройки указанному объекту.
	/// </summary>
	/// <param name="obj">Объект.</param>
	/// <returns><see langword="true"/>, если настройки равны объекту; иначе <see langword="false"/>.</returns>
	public override bool Equals(object? obj)
		=> ReferenceEquals(this, obj) || (obj is ProductSettingsWindowSettings other && Equals(other));

	/// <summary>
	/// Возвращает хэш-код настроек.
	/// </summary>
	/// <returns>Хэш-код.</returns>
	public override int GetHashCode() => OptionListHeight.GetHashCode();
}
