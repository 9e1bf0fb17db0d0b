/*
 * Groups an element's families by the description members that accept them, and checks each
 * member's match count against its presence type. Build takes a pooled dictionary, and
 * TryFillFamiliesForMember gives every member a pooled set of (family id, type) pairs and fills
 * it. On success the ref struct owns the dictionary, and the caller must Dispose it (a public
 * Dispose lets a ref struct sit in a using statement) so the dictionary and its sets go back to
 * the pools. On a failed check or an exception, Build returns the dictionary itself and yields
 * default, which IsNone reports.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Microsoft.Extensions.ObjectPool;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using PresenceType = Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Base class for concurrent providers of description instance
/// </summary>
public abstract class ConcurrentDescriptionProviderBase
{
    protected readonly ref struct SelectedFamilies
    {
        /// <summary>
        /// Null only in the default value that Build returns on failure; otherwise it holds one set
        /// per requested member.
        /// </summary>
        private readonly Dictionary<DescriptionMember, HashSet<(FamilyId familyId, Type type)>> _familiesByMembers;

        private SelectedFamilies(Dictionary<DescriptionMember, HashSet<(FamilyId familyId, Type type)>> familiesByMembers)
        {
            _familiesByMembers = familiesByMembers;
        }

        public void Dispose()
        {
            // Guards the default instance, so disposing a failed result does nothing.
            if (_familiesByMembers != null)
            {
                Pool.Return(_familiesByMembers);
            }
        }

        /// <summary>
        /// Throws on a default instance, so check IsNone first; the sets go back to the pool on
        /// Dispose and must not be used after it.
        /// </summary>
        public ReadOnlySet<(FamilyId familyId, Type type)> this[DescriptionMember descriptionMember]
        => _familiesByMembers[descriptionMember];

        public bool IsNone()
        => _familiesByMembers == null;

        public static SelectedFamilies Build(FamiliesInElementDictionary elementFamilies, ConstantList<DescriptionMember> descriptionInfoMembers, IConcurrentFamilyFacadeSchema familyFacadeSchema)
        {
            Guard.ThrowIf.Argument.IsNull(familyFacadeSchema);
            Guard.ThrowIf.Argument.IsStructNotInitialized(descriptionInfoMembers.IsValid);

            // From here the dictionary belongs to this method until it is handed to the struct, so
            // every exit path must return it or pass it on.
            var familiesByMembers = Pool.GetDictionary();

            try
            {
                if (TryFillFamiliesForMember(familiesByMembers, elementFamilies, descriptionInfoMembers, familyFacadeSchema))
                {
                    return new(familiesByMembers);
                }
            }
            catch
            {
                // Also covers a duplicate member, where Add in TryFillFamiliesForMember throws;
                // the dictionary policy returns the sets already added.
                Pool.Return(familiesByMembers);
                throw;
            }
            // Means there's a mismatch between the requested families by descriptions and families provided by the element
            Pool.Return(familiesByMembers);
            // The default value has a null dictionary, so IsNone is true and Dispose is a no-op.
            return default;
        }

        /// <summary>
        /// Returns false if the families provided by the element do not respect the description member precense preconditions
        /// </summary>
        private static bool TryFillFamiliesForMember(Dictionary<DescriptionMember, HashSet<(FamilyId familyId, Type type)>> familiesForMember, FamiliesInElementDictionary elementFamilies, ConstantList<DescriptionMember> descriptionInfoMembers, IConcurrentFamilyFacadeSchema familyFacadeSchema)
        {
            foreach (var member in descriptionInfoMembers)
            {
                // Every member starts with an empty set, so a member with no matching family still
                // appears with count zero, which Absence accepts and the single-match kinds
                // reject.
                familiesForMember.Add(member, Pool.GetHashSet());
            }
            foreach (var pair in elementFamilies)
            {
                var familyIds = pair.Value;
                // Skips the schema lookup for keys that carry no ids.
                if (familyIds.Count == 0)
                {
                    continue;
                }
                var type = familyFacadeSchema.GetTypeByFamilyId(pair.Key);
                foreach (var member in descriptionInfoMembers)
                {
                    // One family type can satisfy several members; its ids are then added to each
                    // of those sets.
                    if (member.FamilyType.IsAssignableFrom(type))
                    {
                        var hashSet = familiesForMember[member];
                        foreach (var id in familyIds)
                        {
                            // Each id counts separately. For example, a key with ids 7 and 9 whose
                            // type matches a FullContent member gives that set two pairs, count 2,
                            // and the check fails.
                            hashSet.Add((id, type));
                        }
                    }
                }
            }
            // Stops at the first member whose count breaks its rule; the filled sets stay in the
            // dictionary for Build to return to the pool.
            foreach (var pair in familiesForMember)
            {
                (var _, var presenceType) = pair.Key;
                // The member deconstructs into a pair whose second part is its presence type,
                // which picks the count rule.
                var matchingFamiliesCount = pair.Value.Count;
                if (!IsFamiliesCountMatchingPresenceType(matchingFamiliesCount, presenceType))
                {
                    return false;
                }
            }
            return true;
        }

        private static class Pool
        {
            /// <summary>
            /// Lazy builds each pool on first use, and its default mode lets only one thread create
            /// it.
            /// </summary>
            private static readonly Lazy<ObjectPool<Dictionary<DescriptionMember, HashSet<(FamilyId familyId, Type type)>>>> DictionaryLazy = new(() => new DefaultObjectPoolProvider().Create<Dictionary<DescriptionMember, HashSet<(FamilyId familyId, Type type)>>>(new PooledDictionaryPolicy()));
            private static readonly Lazy<ObjectPool<HashSet<(FamilyId familyId, Type type)>>> HashSetLazy = new(() => new DefaultObjectPoolProvider().Create<HashSet<(FamilyId familyId, Type type)>>(new PooledHashSetPolicy()));

            /// <summary>
            /// The dictionary pool's policy returns inner sets to this set pool, so both pools work
            /// together.
            /// </summary>
            private static ObjectPool<Dictionary<DescriptionMember, HashSet<(FamilyId familyId, Type type)>>> Instance => DictionaryLazy.Value;
            private static ObjectPool<HashSet<(FamilyId familyId, Type type)>> HashSetPool => HashSetLazy.Value;

            public static Dictionary<DescriptionMember, HashSet<(FamilyId familyId, Type type)>> GetDictionary()
            => Instance.Get();

            public static void Return(Dictionary<DescriptionMember, HashSet<(FamilyId familyId, Type type)>> dictionary)
            {
                Guard.ThrowIf.Argument.IsNull(dictionary);
                Instance.Return(dictionary);
            }

            public static HashSet<(FamilyId familyId, Type type)> GetHashSet()
            => HashSetPool.Get();

            private sealed class PooledDictionaryPolicy : IPooledObjectPolicy<Dictionary<DescriptionMember, HashSet<(FamilyId familyId, Type type)>>>
            {
                public Dictionary<DescriptionMember, HashSet<(FamilyId familyId, Type type)>> Create()
                => new();

                /// <summary>
                /// Returns every inner set to the set pool before clearing, so sets are not kept
                /// alive by a pooled dictionary; returning true lets the pool keep the dictionary.
                /// </summary>
                bool IPooledObjectPolicy<Dictionary<DescriptionMember, HashSet<(FamilyId familyId, Type type)>>>.Return(Dictionary<DescriptionMember, HashSet<(FamilyId familyId, Type type)>> dictionary)
                {
                    Guard.ThrowIf.Argument.IsNull(dictionary);

                    foreach ((_, var set) in dictionary)
                    {
                        HashSetPool.Return(set);
                    }
                    dictionary.Clear();
                    return true;
                }
            }

            private sealed class PooledHashSetPolicy : IPooledObjectPolicy<HashSet<(FamilyId familyId, Type type)>>
            {
                public HashSet<(FamilyId familyId, Type type)> Create()
                => new();

                bool IPooledObjectPolicy<HashSet<(FamilyId familyId, Type type)>>.Return(HashSet<(FamilyId familyId, Type type)> set)
                {
                    Guard.ThrowIf.Argument.IsNull(set);
                    // Cleared so the next Get hands out an empty set and counts start from zero.
                    set.Clear();
                    return true;
                }
            }
        }
    }
    /// <summary>
    /// Presence also demands exactly one match, so zero matches for a Presence member fails; the
    /// list kinds accept any count, including zero.
    /// </summary>
    private static bool IsFamiliesCountMatchingPresenceType(int matchingFamiliesCount, PresenceType presenceType)
    => presenceType switch
    {
        PresenceType.FullContent => matchingFamiliesCount == 1,
        PresenceType.Presence => matchingFamiliesCount == 1,
        PresenceType.Absence => matchingFamiliesCount == 0,
        PresenceType.ListOfFullContent => true,
        PresenceType.ListOfPresence => true,
        _ => throw new NotSupportedException($"PresenceType is not supported {presenceType}")
    };

    /// <summary>
    /// Default ctr
    /// </summary>
    protected ConcurrentDescriptionProviderBase() { }
}
