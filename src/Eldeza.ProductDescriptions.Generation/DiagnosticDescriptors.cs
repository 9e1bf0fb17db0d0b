/*
 * Defines CW2000, the error reported when a declaration member is unsupported; its {0} receives
 * the sorted wrapper type names.
 */
using Microsoft.CodeAnalysis;
using System.ComponentModel;

namespace Eldeza.ProductDescriptions.Generation
{
    [Localizable(false)]
    internal static class DiagnosticDescriptors
    {
        public static readonly DiagnosticDescriptor UnsupportedMemberTypeRule = new(
            "CW2000",
            "Unsupported member",
            "Description declaration can only have get-only properties of family type or {0} of them",
            "Generation",
            DiagnosticSeverity.Error,
            true);
    }
}
