using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;

/// <summary>
/// Formula whose parameters point at fields indirectly rather than by direct instance field
/// identifiers.
/// </summary>
public interface IIndirectFormulaValue: IEvaluableValue
{
    /// <summary>
    /// Форматная строка выражения, "Parameter1 " + Parameter2 * (Parameter3)", где Parameters содержат ссылки на параметры
    /// </summary>
    string Expression { get; }

    /// <summary>
    /// Коллекция параметров формулы
    /// </summary>
    ConstantList<IndirectInstanceFieldId> Parameters { get; } 
}
