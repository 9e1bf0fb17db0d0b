namespace Prisarix.PipingDB.Valves;

/// <summary>
/// Назначение крана
/// </summary>
public enum TapPurpose
{
   /// <summary>
   /// Общего назначения
   /// </summary>
   Common = 0,

   /// <summary>
   /// Кран для отбора жидкости с расходом до 50 куб.м/час
   /// </summary>
   Tap50 = 1,

   /// <summary>
   /// Кран для отбора жидкости с расходом до 100 куб.м/час
   /// </summary>
   Tap100 = 2,

   /// <summary>
   /// Кран для отбора жидкости с расходом до 200 куб.м/час
   /// </summary>
   Tap200 = 3
}
