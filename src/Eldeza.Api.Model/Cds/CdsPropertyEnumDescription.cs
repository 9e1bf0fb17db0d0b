using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Model.Cds;

/// <summary>
/// Описание свойства типа "Перечисление"
/// </summary>
public sealed class CdsPropertyEnumDescription<T> : CdsPropertyDescription<CustomEnumValue>, ICdsPropertyEnumDescription<T>
    where T : Enum
{
    /// <param name="id">Идентификатор свойства</param>
    /// <param name="name">Наименование свойства</param>
    /// <param name="categoryName">Название категории</param>
    /// <param name="clarification">Уточнение</param>
    public CdsPropertyEnumDescription(string id, string name, string categoryName, string clarification) : base(id, name,
        categoryName, clarification, EnumHelper.GetEnumValues<T>())
    {
    }
}
