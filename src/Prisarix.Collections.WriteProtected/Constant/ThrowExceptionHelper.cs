/*
 * Keeps a single throw helper whose DoesNotReturn attribute lets flow analysis treat each call as
 * the end of its path.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.Collections.WriteProtected.Constant;

internal static class ThrowExceptionHelper
{
    [DoesNotReturn]
    public static void ResultAlreadyBuilt() =>
        throw new InvalidOperationException("Collection already moved to constant");
}
