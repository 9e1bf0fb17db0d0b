/*
 * Defines a catalog family with one enum-like material property whose allowed entries are a fixed
 * list of steel variants, aluminium, plastics and textile.
 */
using Eldeza.Api.Model;

using System;
using System.Collections.Generic;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("d82dcd18-9d93-4eee-9a6d-ce5ccdf12fc4")]
public sealed class КаталогМатериалDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Shares the "Дополнительные свойства" group with the conductor cross-section family, and the
    /// list ends with a "-" entry after the named materials.
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> Материал { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "9ab94a5c-deda-457e-9838-cebdd4ae91bc",
        "Материал",
        "Дополнительные свойства",
        "",
        new List<String>
        {
            "Сталь черная",
            "Сталь оцинкованная",
            "Сталь горячеоцинкованная",
            "Сталь оцинкованная по методу Сендзимира",
            "Сталь электрогальванизированная",
            "Сталь нержавеющая",
            "Алюминий",
            "Пластик",
            "Стеклопластик",
            "Текстиль",
            "-",
        }
    );

    public КаталогМатериалDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Материал";
}
