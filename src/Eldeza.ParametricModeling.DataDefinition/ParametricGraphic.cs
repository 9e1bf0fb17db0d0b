using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ParametricModeling.DataDefinition;

/// <summary>
/// A parametric graphic with the values of its variables, from which a part is restored. Two
/// graphics with the same bytes and the same variables are equal, whatever order the variables
/// came in.
/// </summary>
public sealed class ParametricGraphic : IEquatable<ParametricGraphic>
{
    /// <summary>
    /// The comparer of the parametric graphic records' keys: its hash is FNV-1a over the bytes and
    /// the sorted variables, the same in every session.
    /// </summary>
    private static readonly ParametricGraphicKeyEqualityComparer KeyComparer = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="ParametricGraphic"/> class.
    /// </summary>
    public ParametricGraphic(byte[] bytes, IReadOnlyDictionary<string, string> variables)
    {
        // The record key checks the arguments, sorts the variables by name and sizes them.
        Key = new ParametricGraphicKey(bytes, variables);
        var key = Key;
        PersistentHash = KeyComparer.GetHashCode64(ref key);
    }

    /// <summary>
    /// Gets the byte representation of the parametric graphic.
    /// </summary>
    public byte[] Bytes => Key.Bytes;

    /// <summary>
    /// Gets the variables, sorted by name in ascending ordinal order.
    /// </summary>
    public ConstantList<ParametricGraphicKeyVariable> Variables => Key.Variables;

    /// <summary>
    /// Gets the hash that stays the same across sessions, for indexes kept on disk.
    /// </summary>
    public long PersistentHash { get; }

    /// <summary>
    /// Gets the parametric graphic record's key made of the same bytes and variables.
    /// </summary>
    internal ParametricGraphicKey Key { get; }

    /// <inheritdoc />
    public bool Equals(ParametricGraphic? other)
    {
        if (other is null)
        {
            return false;
        }

        var left = Key;
        var right = other.Key;
        return PersistentHash == other.PersistentHash && KeyComparer.Equals(ref left, ref right);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj) => Equals(obj as ParametricGraphic);

    /// <inheritdoc />
    public override int GetHashCode() => PersistentHash.GetHashCode();
}
