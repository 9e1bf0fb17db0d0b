/*
 * Pairs a documentation subtype with the title-block form chosen for each stamp family. Equality
 * and hashing are based on content and ignore the order of entries, so instances built separately
 * with the same entries compare equal.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class ViewStampForms : IEquatable<ViewStampForms>
{
    public ViewStampForms
    (
        DocumentationSubtype subtype,
        ConstantDictionary<FamilyId, StampTitleBlockForm> forms
    )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(forms.IsValid, nameof(forms));

        Subtype = subtype;
        Forms = forms;
    }

    public DocumentationSubtype Subtype
    {
        get;
    }

    public ConstantDictionary<FamilyId, StampTitleBlockForm> Forms
    {
        get;
    }

    public bool Equals(ViewStampForms? other)
    {
        if (ReferenceEquals(this, other))
            return true;

        // Equal counts, combined with every key being found in the other dictionary with an equal
        // form, mean both dictionaries hold the same key set.
        if (other is null || Subtype != other.Subtype || Forms.Count != other.Forms.Count)
            return false;

        foreach (var (stampId, form) in Forms)
        {
            if (!other.Forms.TryGetValue(stampId, out var otherForm) || form != otherForm)
                return false;
        }

        return true;
    }

    public override bool Equals(object? obj) =>
        Equals(obj as ViewStampForms);

    /// <summary>
    /// XOR-ing the per-entry hashes makes the sum independent of enumeration order, which matches
    /// Equals ignoring order. An empty dictionary leaves the sum at 0, so the hash then depends
    /// only on Subtype.
    /// </summary>
    public override int GetHashCode()
    {
        var sum = 0;

        foreach (var (stampId, form) in Forms)
            sum ^= HashCode.Combine(stampId, form);

        return HashCode.Combine(Subtype, sum);
    }
}
