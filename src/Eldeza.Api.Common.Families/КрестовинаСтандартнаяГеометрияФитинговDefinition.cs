/*
 * Family for the standard geometry of a cross fitting. It holds a height and a width-or-diameter
 * for each of two main-run ends and two branch ends, plus the angle of the cross. All nine
 * properties share one group string that equals the family name. Initialize is called once the
 * constructor body runs, after every initializer.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("d1769c4e-e74f-427b-85af-a4b928c1f49a")]
public sealed class КрестовинаСтандартнаяГеометрияФитинговDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// The eight Length properties are declared out of pair order. Each end is described by a
    /// Высота and a ШиринаИлиДиаметр pair, so changing one end means finding both of its entries by
    /// name, not by position.
    /// </summary>
    public IExchangePropertyDescription<Length> Отвод2Высота { get; } = new ExchangePropertyDescription<Length>("8b63bce4-2907-4978-a8e6-b9a5020cb37d", "Отвод 2 - Высота", "Крестовина. Стандартная геометрия фитингов");
    public IExchangePropertyDescription<Length> Отвод1Высота { get; } = new ExchangePropertyDescription<Length>("cd4024e1-a669-44ab-b39f-32751a0b0cdc", "Отвод 1 - Высота", "Крестовина. Стандартная геометрия фитингов");
    /// <summary>
    /// One Length holds either a width or a diameter, depending on the section shape; the property
    /// itself does not record which one it is.
    /// </summary>
    public IExchangePropertyDescription<Length> Магистраль2ШиринаИлиДиаметр { get; } = new ExchangePropertyDescription<Length>("4d949785-ef6a-458b-bc65-f49f702b9354", "Магистраль 2 - Ширина или Диаметр", "Крестовина. Стандартная геометрия фитингов");
    public IExchangePropertyDescription<Length> Магистраль1ШиринаИлиДиаметр { get; } = new ExchangePropertyDescription<Length>("f2141221-80c0-4c8a-939f-5331ab918f3a", "Магистраль 1 - Ширина или Диаметр", "Крестовина. Стандартная геометрия фитингов");
    public IExchangePropertyDescription<Length> Магистраль2Высота { get; } = new ExchangePropertyDescription<Length>("7b486ebc-2e6a-494b-9713-f2ee94a721fa", "Магистраль 2 - Высота", "Крестовина. Стандартная геометрия фитингов");
    public IExchangePropertyDescription<Length> Магистраль1Высота { get; } = new ExchangePropertyDescription<Length>("6d5ad40f-1a25-4893-9b1e-3a220416eb41", "Магистраль 1 - Высота", "Крестовина. Стандартная геометрия фитингов");
    public IExchangePropertyDescription<Length> Отвод1ШиринаИлиДиаметр { get; } = new ExchangePropertyDescription<Length>("7d864824-7a54-49f6-8eb1-66b569807807", "Отвод 1 - Ширина или Диаметр", "Крестовина. Стандартная геометрия фитингов");
    public IExchangePropertyDescription<Length> Отвод2ШиринаИлиДиаметр { get; } = new ExchangePropertyDescription<Length>("3ce0d1ba-415e-4211-b287-c38ff1024b04", "Отвод 2 - Ширина или Диаметр", "Крестовина. Стандартная геометрия фитингов");
    /// <summary>
    /// This is the only property in this family that is not a Length.
    /// </summary>
    public IExchangePropertyDescription<Angle> УголКрестовины { get; } = new ExchangePropertyDescription<Angle>("6f557605-f1ef-47ae-94a8-36fee26b8e35", "Угол крестовины", "Крестовина. Стандартная геометрия фитингов");

    protected override string FamilyName => "Крестовина. Стандартная геометрия фитингов";

    public КрестовинаСтандартнаяГеометрияФитинговDefinition()
    {
        Initialize();
    }
}
