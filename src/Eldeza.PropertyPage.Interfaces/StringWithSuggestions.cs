/*
 * String wrapper compared by value, which prints as its raw Value.
 */
namespace Eldeza.PropertyPage.Interfaces;

public sealed record StringWithSuggestions(string Value)
{
    public override string ToString() => Value;

    public static readonly StringWithSuggestions Empty = new StringWithSuggestions(string.Empty);
}
