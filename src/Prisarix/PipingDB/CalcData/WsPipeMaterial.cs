using Prisarix.Reflection;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.PipingDB.CalcData
{
    /// <summary>
    /// Материал трубопровода
    /// </summary>
    [Enum(
        WsPipeMaterial.Steel, Стальные,
        WsPipeMaterial.CastIron, Чугунные,
        WsPipeMaterial.Plastic, Пластмассовые,
        WsPipeMaterial.MetalPlastic, Металлопластиковые,
        WsPipeMaterial.Polymer, Полимерные,
        WsPipeMaterial.Ceramic, Керамические,
        WsPipeMaterial.ConcreteVibroHydroPressed, БетонныеИЖелезобетонные_виброгидропрессованные_,
        WsPipeMaterial.ConcreteCentrofuge, БетонныеИЖелезобетонные_центрифугированные_,
        WsPipeMaterial.Asbestos, Асбестоцементные,
        WsPipeMaterial.Glass, Стеклянные,
        WsPipeMaterial.Cooper, Медные,
        WsPipeMaterial.Brass, Латунь,
        WsPipeMaterial.Bronze, Бронза,
        WsPipeMaterial.AluminiumAlloy, АлюминиевыйСплав,
        WsPipeMaterial.NickelAlloy, НикилиевыйСплав,
        WsPipeMaterial.Titanium, Титан,
        WsPipeMaterial.Porcelain, Фарфор
     )]
    public enum WsPipeMaterial
    { Steel, CastIron, Plastic, MetalPlastic, Polymer, Ceramic, ConcreteVibroHydroPressed, ConcreteCentrofuge, Asbestos, Glass, Cooper, Brass, Bronze, AluminiumAlloy, NickelAlloy, Titanium, Porcelain }
}
