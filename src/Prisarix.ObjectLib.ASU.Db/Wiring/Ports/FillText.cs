using System.Collections.Immutable;

using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports
{
    /// <summary>
    /// Текст заполнения разъёмов и выпадающего списка.
    /// </summary>
    public static class FillText
    {
        /// <summary>
        /// Разделитель пар подписи и участников строки.
        /// </summary>
        public const string Separator = " · ";

        // Длинное тире с пробелами.
        private const string PartSeparator = " — ";

        /// <summary>
        /// Выгрузка в виде <c>используется/ёмкость, p %</c>; процент округляется от нуля.
        /// </summary>
        public static string Load(int used, int capacity)
            => capacity == 0
                ? $"{used}/{capacity}"
                : $"{used}/{capacity}, {(int)Math.Round(100d * used / capacity, MidpointRounding.AwayFromZero)} %";

        /// <summary>
        /// Подпись разъёма в выпадающем списке: надпись, то что на нём стоит, вместимость и заполнение.
        /// </summary>
        public static string PortCaption(string label, ImmutableArray<string> standing, int? addressCapacity, int addressesTaken, bool isFree)
        {
            // Null arrays in standing are not checked; a default array throws on IsEmpty.
            Guard.ThrowIf.Argument.IsNull(label, nameof(label));

            var parts = ImmutableArray.CreateBuilder<string>();

            if (!standing.IsEmpty)
                parts.Add(Named(standing));
            if (addressCapacity is int capacity)
                parts.Add($"{AsuDbLocalizationDictionary.Адресов.GetLocalizedString()}: {addressesTaken}/{capacity}");

            // "Free" is shown only when nothing else was listed, so a port with a capacity shows
            // its address count instead, even when empty.
            return parts.Count > 0
                ? label + PartSeparator + string.Join(", ", parts)
                : isFree ? label + PartSeparator + AsuDbLocalizationDictionary.ПортСвободен.GetLocalizedString() : label;
        }

        /// <summary>
        /// Строка интерфейса в корзине шкафа: надпись и на что разъём выведен либо что вывода нет.
        /// </summary>
        public static string ConnectorCaption(Connector connector, ConnectorHost host, ImmutableArray<string> linked)
        {
            // A connector on its host shows the host and its port, and the linked list is then
            // ignored.
            var target = connector.IsOnHost
                ? host.Title + ": " + host.PortLabel
                : linked.IsEmpty ? AsuDbLocalizationDictionary.ИнтерфейсНеПодключен.GetLocalizedString() : Named(linked);

            return connector.Label + PartSeparator + target;
        }

        /// <summary>
        /// Имя единственного устройства либо число устройств.
        /// </summary>
        private static string Named(ImmutableArray<string> devices) =>
            devices.Length == 1
                ? devices[0]
                : string.Format(
                    CountForms.Of(devices.Length,
                        AsuDbLocalizationDictionary.УстройствоОдно_0, AsuDbLocalizationDictionary.УстройстваДва_0, AsuDbLocalizationDictionary.УстройствПять_0)
                        .GetLocalizedString(),
                    devices.Length);

        /// <summary>
        /// <paramref name="items"/> в порядке видов: сначала типовые, затем по названию и по
        /// идентификатору типа.
        /// </summary>
        public static ImmutableArray<T> InDisplayOrder<T>(this ImmutableArray<T> items, Func<T, PortKind> kindOf)
        {
            Guard.ThrowIf.Argument.IsNull(kindOf, nameof(kindOf));

            // false sorts before true, so typed kinds come first. Titles compare by current
            // culture without case, and a kind with no type sorts by id 0.
            return items
                .OrderBy(item => kindOf(item).IsUntyped)
                .ThenBy(item => kindOf(item).Title, StringComparer.CurrentCultureIgnoreCase)
                .ThenBy(item => kindOf(item).Type?.DbId ?? 0)
                .ToImmutableArray();
        }

        /// <summary>
        /// Перечень нужд устройства или группы в оглавлении шкафа: <c>Линии: 2 · Сеть 24 В: 1</c>.
        /// </summary>
        public static string Summary(ImmutableArray<PortKind> needed)
        {
            // Kinds are grouped by their own equality, so two equal PortKind values merge into one
            // count. An empty input gives an empty string.
            var counts = needed
                .GroupBy(kind => kind)
                .Select(group => (Kind: group.Key, Count: group.Count()))
                .ToImmutableArray();

            return string.Join(
                Separator,
                counts.InDisplayOrder(count => count.Kind).Select(
                    count => $"{count.Kind.Title}: {count.Count}"));
        }

        /// <summary>
        /// Предупреждение о сигналах устройства <paramref name="device"/>: каким не нашлось подходящих
        /// разъёмов и каким не хватило разъёмов.
        /// </summary>
        public static string DropWarning(string device, string unfit, string overflow)
        {
            Guard.ThrowIf.Argument.IsNull(device, nameof(device));
            Guard.ThrowIf.Argument.IsNull(unfit, nameof(unfit));
            Guard.ThrowIf.Argument.IsNull(overflow, nameof(overflow));

            // An empty unfit or overflow string counts as no problem; with both empty there is no
            // warning at all.
            return unfit.Length > 0 && overflow.Length > 0
                ? string.Format(AsuDbLocalizationDictionary.НетПодходящихИНеХватилоПортов.GetLocalizedString(), device, unfit, overflow)
                : unfit.Length > 0
                    ? string.Format(AsuDbLocalizationDictionary.НетПодходящихПортов.GetLocalizedString(), device, unfit)
                    : overflow.Length > 0
                        ? string.Format(AsuDbLocalizationDictionary.НеХватилоПортов.GetLocalizedString(), device, overflow)
                        : string.Empty;
        }
    }
}
