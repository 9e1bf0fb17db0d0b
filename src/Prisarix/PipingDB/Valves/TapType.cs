namespace Prisarix.PipingDB.Valves;

/// <summary>
/// Тип крана
/// </summary>
public enum TapType
{
   /// <summary>
   /// Шаровой
   /// </summary>
   Ball = 0,

   /// <summary>
   /// Затворный
   /// </summary>
   Gate = 1,

   /// <summary>
   /// Пробковый
   /// </summary>
   Plug = 2,

   /// <summary>
   /// Кран Маевского
   /// </summary>
   AirVent = 3,

   /// <summary>
   /// Дроссельный
   /// </summary>
   Throttle = 4,

   /// <summary>
   /// Игольчатый
   /// </summary>
   Needle = 5,

   /// <summary>
   /// Поплавковый
   /// </summary>
   Float = 6,

   /// <summary>
   /// Регулирующий
   /// </summary>
   Regulating = 7,

   /// <summary>
   /// Мембранный
   /// </summary>
   Diaphragm = 8,

   /// <summary>
   /// Газовый
   /// </summary>
   Gas = 9
}
