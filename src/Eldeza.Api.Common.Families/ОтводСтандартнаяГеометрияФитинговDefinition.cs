/*
 * Family for the standard geometry of an elbow fitting: one section's height and width-or-diameter
 * plus the bend angle. All three share a group string equal to the family name. The constructor
 * calls Initialize after the three initializers have run.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("199ee437-2d0d-4d18-a714-72215036ffe2")]
public sealed class ОтводСтандартнаяГеометрияФитинговDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<Length> ВысотаОтвода { get; } = new ExchangePropertyDescription<Length>("6881eb22-edd1-4cbd-b013-34cc3badfe8f", "Высота отвода", "Отвод. Стандартная геометрия фитингов");
    public IExchangePropertyDescription<Length> ШиринаИлиДиаметрОтвода { get; } = new ExchangePropertyDescription<Length>("15914be3-d6b0-496a-9e42-cfbcae0947ba", "Ширина или Диаметр отвода", "Отвод. Стандартная геометрия фитингов");
    /// <summary>
    /// Uses the same Angle type as the cross angle, but with its own identifier string.
    /// </summary>
    public IExchangePropertyDescription<Angle> УголОтвода { get; } = new ExchangePropertyDescription<Angle>("cdb832fc-eb49-4b5b-86ff-fa75d75289be", "Угол отвода", "Отвод. Стандартная геометрия фитингов");

    protected override string FamilyName => "Отвод. Стандартная геометрия фитингов";

    public ОтводСтандартнаяГеометрияФитинговDefinition()
    {
        Initialize();
    }
}
