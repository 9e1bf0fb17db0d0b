/*
 * Pairs a documentation subtype with a per-family stamp map and gives it value equality that does
 * not depend on dictionary order or instance identity.
 */
using System;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class SheetStamps : IEquatable<SheetStamps>
{
    public SheetStamps(DocumentationSubtype subtype, ConstantDictionary<FamilyId, SheetStamp> stamps)
    {
        // Rejects a default, uninitialized dictionary struct, so Stamps can be enumerated and
        // counted safely later.
        Guard.ThrowIf.Argument.IsStructNotInitialized(stamps.IsValid, nameof(stamps));

        Subtype = subtype;
        Stamps = stamps;
    }

    public DocumentationSubtype Subtype { get; }
    public ConstantDictionary<FamilyId, SheetStamp> Stamps { get; }

    public bool Equals(SheetStamps? other)
    {
        if (ReferenceEquals(this, other))
            return true;

        // Equal counts plus finding every key of this map in the other one prove the key sets are
        // the same, so a single one-way pass is enough.
        if (other == null || Subtype != other.Subtype || Stamps.Count != other.Stamps.Count)
            return false;

        foreach (var kvp in Stamps)
        {
            var (id, stamp) = kvp;

            if (!other.Stamps.TryGetValue(id, out var anotherStamp) || stamp != anotherStamp)
                return false;
        }

        return true;
    }

    public override bool Equals(object? obj) => obj is SheetStamps other && Equals(other);
    public override int GetHashCode()
    {
        var stampsHash = 0;

        // XOR makes the result independent of enumeration order, which matches Equals, where order
        // is also ignored; equal maps therefore hash alike.
        foreach (var kvp in Stamps)
        {
            var (id, stamp) = kvp;

            stampsHash ^= HashCode.Combine(id, stamp);
        }

        return HashCode.Combine(Subtype, stampsHash);
    }
}
