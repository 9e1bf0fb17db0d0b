using System.Collections.Immutable;

using Prisarix.ObjectLib.ASU.Db.Marking;

namespace Prisarix.ObjectLib.ASU.Db
{
    /// <summary>
    /// Имена соседних устройств схемы: <c>VTD1</c>, затем <c>VTD2</c> и дальше.
    /// </summary>
    public static class NumberedNames
    {
        /// <summary>
        /// Следующее имя для стебля <paramref name="stem"/> среди <paramref name="names"/>.
        /// </summary>
        public static string Next(string stem, IEnumerable<string> names)
        {
            Guard.ThrowIf.Argument.IsNull(stem, nameof(stem));
            Guard.ThrowIf.Argument.IsNull(names, nameof(names));

            // Asks for a single name from the batch overload so both paths number the same way.
            return Next(stem, names, 1)[0];
        }

        /// <summary>
        /// <paramref name="count"/> последовательных имён стебля <paramref name="stem"/> среди
        /// <paramref name="names"/>, от минимально свободного номера.
        /// </summary>
        public static ImmutableArray<string> Next(string stem, IEnumerable<string> names, int count)
        {
            Guard.ThrowIf.Argument.IsNull(stem, nameof(stem));
            Guard.ThrowIf.Argument.IsNull(names, nameof(names));

            // The mark builds each candidate as stem plus number, so the free number is found
            // against names spelled exactly that way.
            var mark = new NumberedMark(number => stem + number);
            // Numbers run consecutively from the first free one and do not skip numbers taken
            // further up. A negative count makes Enumerable.Range throw; zero gives an empty
            // array.
            return Enumerable.Range(mark.Next(names), count).Select(mark.Of).ToImmutableArray();
        }

        /// <summary>
        /// Следующее имя для стебля, получаемого из <paramref name="name"/> отсечением завершающих
        /// цифр, среди <paramref name="names"/>.
        /// </summary>
        public static string NextLike(string name, IEnumerable<string> names)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(names, nameof(names));

            // Only trailing digits are cut: "VTD12" gives stem "VTD", while "A1B" keeps its stem
            // whole. A name made only of digits leaves an empty stem.
            return Next(name.TrimEnd(Digits), names);
        }

        private static readonly char[] Digits = "0123456789".ToCharArray();
    }
}
