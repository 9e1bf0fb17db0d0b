namespace Microsoft.CodeAnalysis;

/// <summary>
/// Indicated that the following class is for compiler use only.
/// </summary>
internal sealed class EmbeddedAttribute : Attribute { }
