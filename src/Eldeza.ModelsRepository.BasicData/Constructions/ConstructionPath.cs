using Prisarix.Common.Guard;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Путь произвольной конструкции в конструктивном дереве.
    /// </summary>
    public sealed class ConstructionPath : IEquatable<ConstructionPath>
    {
        /// <summary>Разделитель имён конструкций при отображении пути.</summary>
        private const string Separator = " / ";
        /// <summary>Предыдущее имя конструкции на пути или <c>null</c> для корня пути.</summary>
        private readonly ConstructionPath _owner;
        /// <summary>Количество имён конструкций на пути: для корня пути равно 1, для каждого продолжения пути — на 1 больше, чем у предыдущего имени.</summary>
        private readonly int _depth;
        /// <summary>Хэш-код текущего пути, вычисленный при построении.</summary>
        private readonly int _hashCode;
        /// <summary>
        /// Full text is built lazily on first access and cached; a race may build it twice, which
        /// is harmless because the result is the same.
        /// </summary>
        private string _text;

        /// <summary>
        /// Инициализирует часть пути.
        /// </summary>
        /// <param name="owner"> Предыдущее имя конструкции на пути или <c>null</c> для корня пути. </param>
        /// <param name="name"> Имя текущей части пути. </param>
        private ConstructionPath(ConstructionPath owner, string name)
        {
            _owner = owner;
            Name = name;
            _depth = owner is null ? 1 : owner._depth + 1;
            // The hash chains the owner's hash with the ordinal hash of the name, so equal paths
            // hash equally and building a path costs constant time.
            _hashCode = HashCode.Combine(owner?._hashCode ?? 0, name.GetHashCode(StringComparison.Ordinal));
        }

        /// <summary>
        /// Сравнивает пути конструкций по именам в порядке их отображения.
        /// </summary>
        public static IComparer<ConstructionPath> Comparer { get; } = Comparer<ConstructionPath>.Create(ComparePaths);

        /// <summary>
        /// Имя текущей конструкции.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Полный путь, где имена конструкций разделены <see cref="Separator"/>.
        /// </summary>
        public string Text => _text ??= _owner is null ? Name : JoinTailNames(_depth);

        /// <summary>
        /// Создаёт корневой путь конструкции.
        /// </summary>
        /// <param name="name"> Имя корневой конструкции. </param>
        public static ConstructionPath CreateRoot(string name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            return new ConstructionPath(null, name);
        }

        /// <summary>
        /// Создаёт путь конструкции на один уровень ниже.
        /// </summary>
        /// <param name="name"> Имя дочерней конструкции. </param>
        public ConstructionPath Append(string name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            return new ConstructionPath(this, name);
        }

        /// <summary>
        /// Пытается получить путь родительской конструкции.
        /// </summary>
        /// <param name="ownerPath"> Путь родительской конструкции, если метод вернёт <see langword="true"/>, в противном случае <c>null</c>. </param>
        public bool TryGetOwnerPath([MaybeNullWhen(false)] out ConstructionPath ownerPath)
        {
            ownerPath = _owner;
            return ownerPath is not null;
        }

        /// <summary>
        /// Возвращает наименьшее продолжение пути конструкции, которое для этой конструкции будет уникально в переданном списке путей.
        /// </summary>
        /// <param name="shownPaths">
        ///   Список путей конструкций в области, на фоне которых нужно выделить путь конструкции. Список может содержать и путь,
        ///   для которого вычисляется отображаемое имя, — такой элемент игнорируется.
        /// </param>
        public string GetDisplayName(IReadOnlyList<ConstructionPath> shownPaths)
        {
            Guard.ThrowIf.Argument.IsNull(shownPaths, nameof(shownPaths));
            // The root name is never shown in a display name, so at most depth minus one tail
            // names are used; for a root path this is 0 and the loop never runs.
            int maximumTailNamesCount = _depth - 1;
            int tailNamesCount = 1;
            for (int pathIndex = 0; pathIndex < shownPaths.Count && tailNamesCount < maximumTailNamesCount; pathIndex++)
            {
                ConstructionPath shownPath = shownPaths[pathIndex];
                int commonTailNamesCount = CountCommonTailNamesBelowRoot(shownPath);
                // Skips the path itself (same depth, all names below the root equal) so including
                // it in the list does not lengthen the display name.
                if (commonTailNamesCount == maximumTailNamesCount && shownPath._depth == _depth)
                    continue;

                // One more name than the shared tail is needed to tell the paths apart; e.g. "A /
                // B / X" against "A / C / X" shares 1, so 2 names, "B / X", are shown.
                int nextUniqueTailNamesCount = Math.Min(commonTailNamesCount + 1, maximumTailNamesCount);
                tailNamesCount = Math.Max(tailNamesCount, nextUniqueTailNamesCount);
            }

            return tailNamesCount == 1 ? Name : JoinTailNames(tailNamesCount);
        }

        /// <summary>
        /// Определяет, равен ли текущий путь указанному пути.
        /// </summary>
        /// <param name="other"> Другой путь конструкции. </param>
        public bool Equals(ConstructionPath other)
        {
            if (ReferenceEquals(this, other))
                return true;
            // Depth and hash are compared first as cheap rejections before walking the name chain.
            if (other is null || _depth != other._depth || _hashCode != other._hashCode)
                return false;

            // The walk stops early when both sides reach a shared owner node, since everything
            // above it is equal.
            for (ConstructionPath leftItem = this, rightItem = other; !ReferenceEquals(leftItem, rightItem); leftItem = leftItem._owner, rightItem = rightItem._owner)
            {
                if (!string.Equals(leftItem.Name, rightItem.Name, StringComparison.Ordinal))
                    return false;

                if (leftItem._owner is null || rightItem._owner is null)
                    break;
            }

            return true;
        }

        /// <summary>
        /// Определяет, равен ли текущий путь указанному объекту.
        /// </summary>
        /// <param name="obj"> Другой объект. </param>
        public override bool Equals(object obj) => Equals(obj as ConstructionPath);

        /// <summary>
        /// Возвращает хэш-код текущего пути конструкции.
        /// </summary>
        public override int GetHashCode() => _hashCode;

        /// <summary>
        /// Возвращает полный путь конструкции.
        /// </summary>
        public override string ToString() => Text;

        /// <summary>
        /// Сравнивает пути без использования полного текста путей.
        /// </summary>
        /// <param name="left"> Левый путь конструкции. </param>
        /// <param name="right"> Правый путь конструкции. </param>
        private static int ComparePaths(ConstructionPath left, ConstructionPath right)
        {
            if (ReferenceEquals(left, right))
                return 0;
            if (left is null)
                return -1;
            if (right is null)
                return 1;

            ConstructionPath leftItem = left;
            ConstructionPath rightItem = right;
            // Both paths are first cut to the same depth so names at equal levels are compared.
            for (; leftItem._depth > rightItem._depth; leftItem = leftItem._owner) { }
            for (; rightItem._depth > leftItem._depth; rightItem = rightItem._owner) { }

            int lastComparisonResult = 0;
            for (; !ReferenceEquals(leftItem, rightItem); leftItem = leftItem._owner, rightItem = rightItem._owner)
            {
                // The result from the level nearest the root wins, because it overwrites results
                // from deeper levels as the walk moves upward.
                int comparisonResult = DisplayNameComparer.Instance.Compare(leftItem.Name, rightItem.Name);
                if (comparisonResult != 0)
                    lastComparisonResult = comparisonResult;

                if (leftItem._owner is null || rightItem._owner is null)
                    break;
            }

            // When all common levels compare equal, the shorter path, i.e. the ancestor, sorts
            // first.
            return lastComparisonResult is 0 ? left._depth.CompareTo(right._depth) : lastComparisonResult;
        }

        /// <summary>
        /// Считает количество одинаковых имён с конца путей, не выходя за корень обоих путей.
        /// </summary>
        /// <param name="other"> Другой путь конструкции. </param>
        private int CountCommonTailNamesBelowRoot(ConstructionPath other)
        {
            // The root is excluded from the count; e.g. depths 3 and 4 allow at most 2 common tail
            // names.
            int maximumTailNamesCount = Math.Min(_depth, other._depth) - 1;
            ConstructionPath leftItem = this;
            ConstructionPath rightItem = other;
            for (int tailNameIndex = 0; tailNameIndex < maximumTailNamesCount; tailNameIndex++)
            {
                // A shared node means all remaining names up to the limit are equal, so the
                // maximum is returned without comparing further.
                if (ReferenceEquals(leftItem, rightItem))
                    return maximumTailNamesCount;

                if (!string.Equals(leftItem.Name, rightItem.Name, StringComparison.Ordinal))
                    return tailNameIndex;

                leftItem = leftItem._owner;
                rightItem = rightItem._owner;
            }

            return maximumTailNamesCount;
        }

        /// <summary>
        /// Формирует строковый вид пути для заданного количества имён с конца пути.
        /// </summary>
        /// <param name="tailNamesCount"> Количество имён конструкций с конца пути, которые необходимо включить в отображаемый путь. </param>
        private string JoinTailNames(int tailNamesCount)
        {
            // Length is computed exactly up front so string.Create fills a buffer of the final
            // size; e.g. 3 names of lengths 2, 4, 1 give 2 * 3 + 7 = 13.
            int textLength = (tailNamesCount - 1) * Separator.Length;
            ConstructionPath pathPart = this;
            for (int tailNameIndex = 0; tailNameIndex < tailNamesCount; tailNameIndex++)
            {
                textLength += pathPart.Name.Length;
                pathPart = pathPart._owner;
            }

            return string.Create(textLength, (Path: this, TailNamesCount: tailNamesCount), AppendTailNames);

            static void AppendTailNames(Span<char> text, (ConstructionPath Path, int TailNamesCount) tail)
            {
                ConstructionPath pathPart = tail.Path;
                // Names are written from the end of the buffer backwards because the path is
                // walked from the tail towards the root.
                int textIndex = text.Length;
                for (int tailNameIndex = 0; tailNameIndex < tail.TailNamesCount; tailNameIndex++)
                {
                    if (tailNameIndex > 0)
                    {
                        textIndex -= Separator.Length;
                        Separator.AsSpan().CopyTo(text[textIndex..]);
                    }

                    textIndex -= pathPart.Name.Length;
                    pathPart.Name.AsSpan().CopyTo(text[textIndex..]);
                    pathPart = pathPart._owner;
                }
            }
        }
    }
}
