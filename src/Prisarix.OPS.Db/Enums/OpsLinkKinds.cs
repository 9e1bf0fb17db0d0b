using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.Studio;

namespace Prisarix.OPS.Db.Enums
{
    /// <summary>
    /// Правила предложения видов линков в зависимости от приложения.
    /// </summary>
    public static class OpsLinkKinds
    {
        /// <summary>
        /// Канал ввода/вывода предлагается только в приложении IO.
        /// </summary>
        public static bool IsOffered(this OpsLinkTypeEnum kind, ApplicationTypeEnum application) =>
            kind != OpsLinkTypeEnum.IO_CHANNEL || application == ApplicationTypeEnum.IO;
    }
}
