/*
 * Summarizes a sheet's stamps as a record whose equality is by value, extended to its collection
 * members.
 */
using System;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Extensions;

namespace Eldeza.Bim.CacheControllers;

internal sealed record SheetStampsSummary(
    ViewId Id,
    string Name,
    DocumentationSubtype Subtype,
    UnorderedStampForms StampForms,
    ConstantList<StampWithTables> StampsWithTables)
{
    /// <summary>
    /// Stamp forms are compared through UnorderedStampForms, so their order is ignored;
    /// StampsWithTables must match element by element in the same order.
    /// </summary>
    public bool Equals(SheetStampsSummary? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        return Id.Equals(other.Id)
            && string.Equals(Name, other.Name, StringComparison.Ordinal)
            && Subtype == other.Subtype
            && StampForms.Equals(other.StampForms)
            && StampsWithTables.SequenceEqual(other.StampsWithTables);
    }

    /// <summary>
    /// Mirrors Equals: Name is hashed ordinally and the stamp list is hashed through
    /// ConstantListUtils.
    /// </summary>
    public override int GetHashCode()
        => HashCode.Combine(
            Id,
            StringComparer.Ordinal.GetHashCode(Name),
            Subtype,
            StampForms,
            ConstantListUtils.GetHashCode(StampsWithTables));
}
