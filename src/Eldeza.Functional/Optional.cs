namespace Eldeza.Functional;

/// <summary>
/// The non-generic companion of <see cref="Optional{T}"/>; code that checks types by name takes
/// <c>nameof(Optional)</c> for every <see cref="Optional{T}"/>.
/// </summary>
public static class Optional
{
}
