/*
 * Catalog family for a colour on the RAL scale, holding a single string property.
 */
using Eldeza.Api.Model;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("8b2faf22-9c11-4085-9f53-b475740b36a6")]
public sealed class КаталогЦветПоШкалеRalDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// The required form, "RAL" then a space then four digits, is stated only in the note text
    /// passed as the fourth argument; the property type itself is a plain string, as in the
    /// colour-by-name family.
    /// </summary>
    public IExchangePropertyDescription<string> ЦветПоШкалеRal { get; } = new ExchangePropertyDescription<string>("654d0cbd-3802-443d-bec3-f23c65561a12", "Цвет по шкале RAL", "Дополнительные свойства", "Значение задается в следующем формате: RAL 0000 (обязательно через пробел)");

    protected override string FamilyName => "Каталог. Цвет по шкале RAL";

    public КаталогЦветПоШкалеRalDefinition()
    {
        Initialize();
    }
}
