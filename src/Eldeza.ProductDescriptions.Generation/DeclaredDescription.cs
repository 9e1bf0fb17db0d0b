/*
 * Pairs a declaration's type symbol with the member symbols read from it.
 */
using Microsoft.CodeAnalysis;
using System.Collections.Generic;

namespace Eldeza.ProductDescriptions.Generation
{
    public record struct DeclaredDescription(ITypeSymbol Type, IReadOnlyList<ISymbol> Members);
}
