#nullable enable

namespace Prisarix.ObjectLib.ASU.Db.Rows;

/// <summary>
/// Строка, которая выбирается в дереве по <typeparamref name="TKey"/>.
/// </summary>
public interface IKeyedRow<TKey>
    where TKey : struct, IEquatable<TKey>
{
    TKey Key { get; }

    /// <summary>
    /// Раскрывать ли строку при перестройке дерева. По умолчанию нет.
    /// </summary>
    bool ExpandedByDefault => false;
}
