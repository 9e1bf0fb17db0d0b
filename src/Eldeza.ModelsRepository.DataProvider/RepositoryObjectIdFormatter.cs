/*
 * Renders a RepositoryObjectId as text of the form "ModelId: <model id>, Id: <object id>
 * [<generated id>]". IdCalculation gives the exact length first. That lets ToString allocate once
 * through string.Create, and lets TryFormat check a caller's span before TryFormatInternal fills
 * it piece by piece, slicing past each written part. Both ids advance by fixed lengths taken from
 * StringLength; only the optional generated id varies in length.
 */
using System;
using System.Buffers;
using Guard;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Formatter for <see cref="RepositoryObjectId"/>.
/// </summary>
internal static class RepositoryObjectIdFormatter
{
    private const string DelimiterForNameofModelIdAndModelId = ": ";
    private const string DelimiterForModelIdAndNameofModelObjectId = ", ";
    private const string DelimiterForNameofIdAndId = ": ";
    private const string DelimiterForIdAndGeneratedId = " [";
    private const string EndOfString = "]";

    internal static string ToString(RepositoryObjectId id)
    {
        Guard.ThrowIf.Argument.IsNull(id);

        return string.Create(IdCalculation(id), id, (span, state) => TryFormatInternal(state, span));
    }

    internal static void TryFormat(RepositoryObjectId id, Span<char> span)
    {
        Guard.ThrowIf.Argument.IsNull(id);

        int expectedStringLength = IdCalculation(id);
        // A longer span is accepted, but characters past the computed length are left untouched
        // and no count is returned, so callers take the length from CalculateStringLength.
        Guard.ThrowIf.Precondition.Failed(span.Length >= expectedStringLength, "Not enough space in the span.");

        TryFormatInternal(id, span);
    }
    
    private static void TryFormatInternal(RepositoryObjectId id, Span<char> span)
    {
        nameof(RepositoryObjectId.ModelId).CopyTo(span);
        span = span.Slice(nameof(RepositoryObjectId.ModelId).Length, span.Length - nameof(RepositoryObjectId.ModelId).Length);

        DelimiterForNameofModelIdAndModelId.CopyTo(span);
        span = span.Slice(DelimiterForNameofModelIdAndModelId.Length, span.Length - DelimiterForNameofModelIdAndModelId.Length);

        id.ModelId.TryFormat(span);
        // The span advances by StringLength.OfModelId rather than by a written count, so this
        // relies on every ModelId formatting to exactly that length.
        span = span.Slice(StringLength.OfModelId, span.Length - StringLength.OfModelId);

        DelimiterForModelIdAndNameofModelObjectId.CopyTo(span);
        span = span.Slice(DelimiterForModelIdAndNameofModelObjectId.Length, span.Length - DelimiterForModelIdAndNameofModelObjectId.Length);

        nameof(RepositoryObjectId.Id).CopyTo(span);
        span = span.Slice(nameof(RepositoryObjectId.Id).Length, span.Length - nameof(RepositoryObjectId.Id).Length);

        DelimiterForNameofIdAndId.CopyTo(span);
        span = span.Slice(DelimiterForNameofIdAndId.Length, span.Length - DelimiterForNameofIdAndId.Length);

        id.Id.TryFormat(span);
        span = span.Slice(StringLength.OfModelObjectId, span.Length - StringLength.OfModelObjectId);

        DelimiterForIdAndGeneratedId.CopyTo(span);
        span = span.Slice(DelimiterForIdAndGeneratedId.Length, span.Length - DelimiterForIdAndGeneratedId.Length);


        // With no generated id nothing is written between the brackets, so the text ends in " []".
        // OfUint returns 0 for null, so the length still matches. A generated id of 42 writes two
        // digits.
        if (id.GeneratedId is { } generated)
        {
            generated.TryFormat(span, out var numCharWritten);
            span = span.Slice(numCharWritten, span.Length - numCharWritten);
        }

        EndOfString.CopyTo(span);
    }

    internal static int CalculateStringLength(RepositoryObjectId id)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        return IdCalculation(id);

    }

    /// <summary>
    /// The constant parts add 7 + 2 + 2 + 2 + 2 + 2 + 1 = 18 characters, so an id with generated id
    /// 42 needs 18, plus both id lengths, plus 2.
    /// </summary>
    private static int IdCalculation(RepositoryObjectId id) =>
        StringLength.OfRepositoryObjectIdFields(id) // Fixed size
        // Const
        + nameof(RepositoryObjectId.ModelId).Length
        + DelimiterForNameofModelIdAndModelId.Length
        + DelimiterForModelIdAndNameofModelObjectId.Length
        + nameof(RepositoryObjectId.Id).Length
        + DelimiterForNameofIdAndId.Length
        + DelimiterForIdAndGeneratedId.Length
        + EndOfString.Length;
}
