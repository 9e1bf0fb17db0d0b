namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Indicates the attributed type is to be synthesized in every compilation in which it is used.
    /// </summary>
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
