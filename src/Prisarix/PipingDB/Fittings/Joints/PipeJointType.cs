using Prisarix.Reflection;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// Тип элемента соединения
    /// </summary>
    [Enum(PipeJointType.Angle, Отвод, PipeJointType.Tee, Тройник, PipeJointType.Cross, Крестовина, PipeJointType.CrossBiplanar, КрестовинаДвухплоскостная,
        PipeJointType.Reducer, Переход,
        PipeJointType.Gag, Заглушка,
        PipeJointType.BranchPipe, Патрубок)]
    public enum PipeJointType
    {
        /// <summary>
        /// Отвод
        /// </summary>
        Angle,

        /// <summary>
        /// Тройник
        /// </summary>
        Tee,

        /// <summary>
        /// Крестовина
        /// </summary>
        Cross,

        /// <summary>
        /// Двухплоскостная крестовина
        /// </summary>
        CrossBiplanar,

        /// <summary>
        ///Переход
        /// </summary>
        Reducer,

        /// <summary>
        /// Заглушка
        /// </summary>
        Gag,

        /// <summary>
        /// Патрубок
        /// </summary>
        BranchPipe
    }
}
