/*
 * Internal marker attribute with no members, for tagging types within this assembly.
 */
namespace Microsoft.CodeAnalysis;
internal sealed class EmbeddedAttribute : System.Attribute
{
    public EmbeddedAttribute()
    {
    }
}
