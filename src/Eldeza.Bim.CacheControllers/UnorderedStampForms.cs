/*
 * Wraps stamp title block forms so that two collections holding the same forms in any order
 * compare and hash as equal.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common;
using Prisarix.Common.Extensions;

namespace Eldeza.Bim.CacheControllers;

internal sealed class UnorderedStampForms : IEquatable<UnorderedStampForms>
{
    public UnorderedStampForms(IReadOnlyCollection<StampTitleBlockForm> forms)
    {
        Guard.ThrowIf.Argument.IsNull(forms);

        // The builder's capacity equals the input count, and an empty collection yields an empty
        // list.
        ConstantList<StampTitleBlockForm>.Builder builder = ConstantList.CreateBuilder<StampTitleBlockForm>(forms.Count);

        foreach (StampTitleBlockForm form in forms)
        {
            builder.Add(form);
        }

        // Sorting gives a canonical order: inputs {B, A} and {A, B} both become [A, B]. Duplicates
        // stay, so {A, A} differs from {A}.
        builder.Sort(Comparer<StampTitleBlockForm>.Default);

        Forms = builder.MoveToConstant();
    }

    public bool Equals(UnorderedStampForms? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        // Both lists are already sorted, so an ordered comparison is enough.
        return Forms.SequenceEqual(other.Forms);
    }

    public override bool Equals(object? obj)
        => obj is UnorderedStampForms unorderedForms && Equals(unorderedForms);

    public override int GetHashCode()
        => ConstantListUtils.GetHashCode(Forms);

    public ConstantList<StampTitleBlockForm> Forms
    {
        get;
    }
}
