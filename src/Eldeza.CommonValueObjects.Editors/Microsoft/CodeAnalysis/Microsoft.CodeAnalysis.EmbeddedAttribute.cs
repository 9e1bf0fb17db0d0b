/*
 * Empty internal marker attribute; it carries no data beyond its presence.
 */
namespace Microsoft.CodeAnalysis
{
    using System;


    internal sealed class EmbeddedAttribute : Attribute { }
}
