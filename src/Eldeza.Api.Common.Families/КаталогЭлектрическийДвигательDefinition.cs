/*
 * Catalog family for an electric motor, with one efficiency property.
 */
using Eldeza.Api.Model;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("0dba69fb-e322-4815-9bef-99aa66c28e03")]
public sealed class КаталогЭлектрическийДвигательDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// No rangeValidValues list is given here, so any bounds on efficiency come from the
    /// ZeroToOneScalar value type rather than from this declaration.
    /// </summary>
    public IExchangePropertyDescription<ZeroToOneScalar> Кпд { get; } = new ExchangePropertyDescription<ZeroToOneScalar>("3b4bc9d1-7a1f-43e4-a70d-98992d14d90f", "КПД", "Электрический двигатель", "Коэффициент полезного действия электрического двигателя");

    protected override string FamilyName => "Каталог. Электрический двигатель";

    public КаталогЭлектрическийДвигательDefinition()
    {
        Initialize();
    }
}
