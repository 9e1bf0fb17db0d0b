namespace Prisarix.PipingDB.CalcData;

using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio;

/// <summary>
/// Определение материалов труб.
/// </summary>
public static class PipeMaterialsResolver
{
    /// <summary>
    /// Материалы для систем отопления.
    /// </summary>
    private static List<WsPipeMaterial> HeatingMaterials => typeof(WsPipeMaterial).GetEnumValues().OfType<WsPipeMaterial>().ToList();

    /// <summary>
    /// Материалы для систем водоснабжения.
    /// </summary>
    private static List<WsPipeMaterial> WsMaterials => typeof(WsPipeMaterial).GetEnumValues().OfType<WsPipeMaterial>().Where(material => material != WsPipeMaterial.Cooper).ToList();

    /// <summary>
    /// Материалы труб.
    /// </summary>
    public static List<WsPipeMaterial> Materials
    {
        // Heating gets every enum value, water supply gets all but Cooper, and any other
        // application type gets an empty list. A new list is built on each read, so callers may
        // change it freely.
        get
        {
            if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.СТС_Отопление) return HeatingMaterials;
            return ApplicationInformation.ApplicationType == ApplicationTypeEnum.СТС_ВодопроводнаяСеть ? WsMaterials : new List<WsPipeMaterial>();
        }
    }
}
