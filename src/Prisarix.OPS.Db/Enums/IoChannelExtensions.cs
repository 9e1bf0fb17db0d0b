using Prisarix.OPS.Db.DbTables.DbOpsLinks;

namespace Prisarix.OPS.Db.Enums
{
    /// <summary>
    /// Вспомогательные методы для маркированных линков каналов ввода/вывода
    /// (<see cref="IoChannelType"/>, <see cref="OpsTrainPurpose"/>).
    /// </summary>
    public static class IoChannelExtensions
    {
        /// <summary>
        /// Противоположное направление канала.
        /// </summary>
        public static OpsTrainPurpose Opposite(this OpsTrainPurpose purpose) =>
            purpose == OpsTrainPurpose.Input ? OpsTrainPurpose.Output : OpsTrainPurpose.Input;

        /// <summary>
        /// Имя канала: буквенный маркер (AI/AO/DI/DO) и через пробел тип сигнала,
        /// например <c>AI 4-20mA</c>.
        /// </summary>
        public static string ChannelName(this IoChannelType channel, OpsTrainPurpose purpose, string signalType)
        {
            // For example, Analog with Input gives "AI". A type without a letter, such as Channel,
            // yields only the direction letter, "I" or "O".
            var channelName = channel.Letter() + purpose.Letter();
            // A null or whitespace-only signal type leaves just the marker with no trailing space,
            // for example "DO" rather than "DO ".
            var signalTypeName = signalType?.Trim();
            return string.IsNullOrEmpty(signalTypeName) ? channelName :  $"{channelName} {signalTypeName}";
        }

        /// <summary>
        /// Линк — маркированный канал ввода/вывода с направлением.
        /// </summary>
        public static bool IsDirectionalChannel(this IDbOpsLink link)
        {
            Guard.ThrowIf.Argument.IsNull(link, nameof(link));
            return link.LinkType == OpsLinkTypeEnum.IO_CHANNEL && link.IoChannelType.HasDirection();
        }

        /// <summary>
        /// Имеет ли физический канал направление (DI/DO/AI/AO).
        /// </summary>
        public static bool HasDirection(this IoChannelType channel) => channel != IoChannelType.Channel;

        private static string Letter(this IoChannelType channel) => channel switch
        {
            IoChannelType.Discrete => "D",
            IoChannelType.Analog => "A",
            _ => string.Empty
        };

        /// <summary>
        /// Anything other than Output counts as input, so this never returns an empty string.
        /// </summary>
        private static string Letter(this OpsTrainPurpose purpose) => purpose == OpsTrainPurpose.Output ? "O" : "I";
    }
}
