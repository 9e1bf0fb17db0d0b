using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.Constructions.ClientCommands.AddNewConstruction;

/// <summary>
/// Транслирует перечисление типа <see cref="ConstructionKind"/> в локализованные строки.
/// </summary>
public sealed class ConstructionKindConverter : IValueConverter
{
   #region Методы (IValueConverter)

   /// <summary>
   /// Возвращает локализованную строковую репрезентацию значения перечисления <see cref="ConstructionKind"/>.
   /// </summary>
   /// <param name="value">Значение перечисления.</param>
   /// <param name="targetType">Не используемый параметр метода.</param>
   /// <param name="parameter">Не используемый параметр метода.</param>
   /// <param name="culture">Информация о локализации.</param>
   /// <returns>Локализованная строковая репрезентация значения перечисления.</returns>
   public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
   {
      // Проверям, является ли переданное значение корректным для анализа
      if (!(value is ConstructionKind kind))
      {
         // A value that is not a ConstructionKind, including null, yields null so the binding
         // shows nothing instead of failing.
         return null;
      }

      // Возвращаем результат
      return kind switch
      {
         ConstructionKind.Building => Resources.Strings.BuildingKind,
         ConstructionKind.BuildingSection => Resources.Strings.BuildingSectionKind,
         ConstructionKind.Level => Resources.Strings.LevelKind,
         ConstructionKind.Custom => Resources.Strings.CustomTypeKind,
         _ => throw new InvalidEnumArgumentException(nameof(value), (int)kind, typeof(ConstructionKind))
      };
   }

   /// <summary>
   /// Нереализованный метод.
   /// </summary>
   /// <param name="value">Не используемый параметр метода.</param>
   /// <param name="targetType">Не используемый параметр метода.</param>
   /// <param name="parameter">Не используемый параметр метода.</param>
   /// <param name="culture">Не используемый параметр метода.</param>
   /// <returns>Метод всегда выбрасывает исключение <see cref="NotSupportedException"/>.</returns>
   public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
   {
      // The kind is shown read-only, so no text is ever turned back into a ConstructionKind; a
      // two-way binding on this converter would throw.
      throw new NotSupportedException();
   }

   #endregion
}
