namespace Eldeza.Functional;

/// <summary>
/// The type with one value: the input of a block that calculates one thing, or the output of a
/// block that calculates nothing.
/// </summary>
public readonly struct None : IEquatable<None>
{
    public static None Value => default;

    /// <summary>
    /// Every value of the type, i.e. <see cref="Value"/> alone.
    /// </summary>
    public static IReadOnlyCollection<None> AllValues { get; } = new[] { Value };

    public bool Equals(None other) => true;

    public override bool Equals(object? obj) => obj is None;

    public override int GetHashCode() => 0;
}
