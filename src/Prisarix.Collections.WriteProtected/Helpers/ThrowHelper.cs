/*
 * Throws InvalidOperationException with fixed messages for the element-query failures in the list
 * helper and the read-only dictionary, so every caller reports the same text for the same case.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Prisarix.Collections.WriteProtected.Helpers;

/// <summary>
/// Central throw points keep the callers small; DoesNotReturn lets flow analysis treat them as
/// terminating.
/// </summary>
internal static class ThrowHelper
{
    /// <summary>
    /// Thrown by First, Last and Single when the dictionary has no pairs.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DoesNotReturn]
    public static void ThrowNoElementsException() => throw new InvalidOperationException("The source contains no elements");

    /// <summary>
    /// Thrown by the predicate overloads of First and Single when no pair matches.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DoesNotReturn]
    public static void ThrowNoMatchException() => throw new InvalidOperationException("The source contains no matching element");

    /// <summary>
    /// Thrown by Single and SingleOrDefault when the count exceeds one.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DoesNotReturn]
    public static void ThrowMoreThanOneElementException() => throw new InvalidOperationException("The source contains more than one element");
    /// <summary>
    /// Thrown by ListHelper.TryGetSingle when a second predicate match is found.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DoesNotReturn]
    public static void ThrowMoreThanOneMatchException() => throw new InvalidOperationException("More than one element satisfice the condition in predicate");
}
