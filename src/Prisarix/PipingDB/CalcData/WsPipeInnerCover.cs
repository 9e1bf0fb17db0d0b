using Prisarix.Reflection;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.PipingDB.CalcData
{
    /// <summary>
    /// Типы внутреннего покрытия
    /// </summary>
    [Enum(
        WsPipeInnerCover.WithoutCover, НеновыеБезПокрытия,
        WsPipeInnerCover.BitumenCover, НеновыеБитумное,
        WsPipeInnerCover.PlasticCover, Пластмассовое,
        WsPipeInnerCover.PolymerCover, Полимерное,
        WsPipeInnerCover.ConcreteSandSprayCover, Цементно_песчаное_методНабрызгаСПоследующимЗаглаживанием_,
        WsPipeInnerCover.ConcreteSandCentrifugeCover, Цементно_песчаное_методЦентрифугирования_,
        WsPipeInnerCover.NewWithoutCover, НовыеБезПокрытия,
        WsPipeInnerCover.NewBitumCover, НовыеБитумное
    )]
    public enum WsPipeInnerCover { WithoutCover, BitumenCover, PlasticCover, PolymerCover, ConcreteSandSprayCover, ConcreteSandCentrifugeCover, NewWithoutCover, NewBitumCover }
}
