using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Интерфейс, описывающий методы восстановления параметрической графики
/// после выгрузки из памяти.
/// </summary>
internal interface IConcurrentParametricGraphicRestorer
{
  /// <summary>
  /// Восстанавливает параметрическую графику после выгрузки из памяти.
  /// </summary>
  /// <param name="cadController">Контроллер CAD-документа.</param>
  /// <param name="parametricGraphic">Параметрическая графика.</param>
  /// <param name="variables">Переменные для скрипта.</param>
  /// <returns>Идентификатор, которым будет заменён в associativity-параметрах ссылоке на entity-объект, созданный из параметрической графики.</returns>
  Guid Restore(
      CadController cadController,
      IParametricGraphic parametricGraphic,
      IReadOnlyDictionary<string, string> variables);

  /// <summary>
  /// Восстанавливает параметрическую графику после выгрузки из памяти.
  /// </summary>
  /// <param name="graphicController">Контроллер графического документа.</param>
  /// <param name="parametricGraphic">Параметрическая графика.</param>
  /// <param name="variables">Переменные для скрипта.</param>
  /// <returns>Идентификатор, которым будет заменён в associativity-параметрах ссылоке на entity-объект, созданный из параметрической графики.</returns>
  Guid Restore(
    GraphicController graphicController,
    IParametricGraphic parametricGraphic,
    IReadOnlyDictionary<string, string> variables
  );
}
