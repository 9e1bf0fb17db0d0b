namespace Eldeza.CadViewDocuments;

public enum PlacedTableBlockStatus {
  /// <summary>
  /// Tables of this kind are never drawn.
  /// </summary>
  NotSupported = 0, // Таблица не поддерживается. Таблицы таких типов задоны компонентами, отсутствующами в рантайме, или заданы пришедшими из внешних систем особыми типами и не предназначены для отображения в iMode.
  Available = 1, // Таблица доступна в указанном граф. документе
  /// <summary>
  /// A temporary state; the same request may succeed later.
  /// </summary>
  NotReady = 2, // Таблица не готова, попробуйте позже
  Unavailable = 3, // Таблица более не доступна
}
