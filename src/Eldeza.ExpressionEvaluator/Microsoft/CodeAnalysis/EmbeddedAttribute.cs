namespace Microsoft.CodeAnalysis
{
    using System;

    // https://docs.microsoft.com/en-us/dotnet/api/microsoft.codeanalysis.embeddedattribute?view=roslyn-dotnet-4.0.0

    /// <summary>
    /// Indicates that this code was embedded by another assembly.
    /// </summary>
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
