/*
 * Family for the standard geometry of a reducer fitting. It has a height and a width-or-diameter
 * for each of its two sections, and no angle property, unlike the elbow and cross families.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("2ba1e58f-193a-4852-9199-529e58325ffa")]
public sealed class ПереходСтандартнаяГеометрияФитинговDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Section 2 is declared before section 1, so code that works with these four properties should
    /// refer to them by name; their declaration order does not follow the section number.
    /// </summary>
    public IExchangePropertyDescription<Length> Сечение2Высота { get; } = new ExchangePropertyDescription<Length>("93a1e0fc-cf7a-4ee7-bc99-32c5fdffbe2a", "Сечение 2 - Высота", "Переход. Стандартная геометрия фитингов");
    public IExchangePropertyDescription<Length> Сечение2ШиринаИлиДиаметр { get; } = new ExchangePropertyDescription<Length>("83c86f71-6a33-4480-9922-79347e21891d", "Сечение 2 - Ширина или Диаметр", "Переход. Стандартная геометрия фитингов");
    public IExchangePropertyDescription<Length> Сечение1Высота { get; } = new ExchangePropertyDescription<Length>("76cbbc37-536c-4e57-ad12-9858f3419ba1", "Сечение 1 - Высота", "Переход. Стандартная геометрия фитингов");
    public IExchangePropertyDescription<Length> Сечение1ШиринаИлиДиаметр { get; } = new ExchangePropertyDescription<Length>("91e6fefa-d645-491d-9bb4-c11ce529bda2", "Сечение 1 - Ширина или Диаметр", "Переход. Стандартная геометрия фитингов");

    protected override string FamilyName => "Переход. Стандартная геометрия фитингов";

    public ПереходСтандартнаяГеометрияФитинговDefinition()
    {
        Initialize();
    }
}
