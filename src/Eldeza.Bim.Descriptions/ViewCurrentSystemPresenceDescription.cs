/*
 * Describes a view by three required system members (current system selection, visible systems and
 * highlighted systems), each kept as a Presence built from a family id and a type. The static
 * constructor registers these three members and the CreateFromMembers factory in
 * GeneratedDescriptionsMap under IViewCurrentSystemPresenceDescription. The factory reads its
 * input by position, in the order the members are declared. Equality compares the id, the view
 * type and all three presences. NeedRebuild checks a member's incoming family set against the id
 * already stored for that member.
 */
namespace Eldeza.Bim.Descriptions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
    using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
    using Prisarix.Collections.WriteProtected.ReadOnly.Set;

    /// <summary>
    ///     Описание вида, применяющее текущий вариант систем
    /// </summary>
    [GeneratedDescriptionImplementationAttribute]
    public sealed class ViewCurrentSystemPresenceDescription : ViewDescriptionBase, IViewCurrentSystemPresenceDescription,
        IEquatable<ViewCurrentSystemPresenceDescription>, INeedRebuildProvider
    {
        /// <summary>
        /// Runs once, before the type is first used. The order of the DescriptionMember array is
        /// the order CreateFromMembers relies on: index 0 is the current selection, 1 the visible
        /// systems and 2 the highlighted systems.
        /// </summary>
        static ViewCurrentSystemPresenceDescription()
        {
            GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(
                typeof(IViewCurrentSystemPresenceDescription),
                new ViewDescriptionInfo(
                    new DescriptionMember[]
                    {
                        new(typeof(ICurrentSystemSelection), PresenceType.Required),
                        new(typeof(IVisibleSystemsSelection), PresenceType.Required),
                        new(typeof(IHighlightedSystems), PresenceType.Required)
                    },
                    CreateFromMembers));
        }

        /// <inheritdoc />
        public ViewCurrentSystemPresenceDescription(RepositoryObjectId id, Type viewType,
            Presence<ICurrentSystemSelection> SystemSelectionPresence,
            Presence<IVisibleSystemsSelection> VisibleSystemsPresence,
            Presence<IHighlightedSystems> HighlightedSystemsPresence) : base(id, viewType)
        {
            this.SystemSelectionPresence = SystemSelectionPresence;
            this.VisibleSystemsPresence = VisibleSystemsPresence;
            this.HighlightedSystemsPresence = HighlightedSystemsPresence;
        }

        /// <inheritdoc />
        public Presence<ICurrentSystemSelection> SystemSelectionPresence { get; }

        /// <inheritdoc />
        public Presence<IVisibleSystemsSelection> VisibleSystemsPresence { get; }

        /// <inheritdoc />
        public Presence<IHighlightedSystems> HighlightedSystemsPresence { get; }

        /// <inheritdoc />
        public bool Equals(ViewCurrentSystemPresenceDescription? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (GetType() != other.GetType())
            {
                return false;
            }

            // Two descriptions are equal only when the id, the view type and all three presences
            // match. Each presence is compared with its own Equals.
            return Id.Equals(other.Id) && ViewType == other.ViewType &&
                   SystemSelectionPresence.Equals(other.SystemSelectionPresence) &&
                   VisibleSystemsPresence.Equals(other.VisibleSystemsPresence) &&
                   HighlightedSystemsPresence.Equals(other.HighlightedSystemsPresence);
        }

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            // The as cast turns null, or any object that is not this class, into null, so the
            // typed overload returns false for it.
            return Equals(obj as ViewCurrentSystemPresenceDescription);
        }

        /// <inheritdoc />
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId id, Type type)> typedFamilies)
        {
            // A single required member needs exactly one family. For example, an empty set or a
            // set of two families returns true. One family whose id equals
            // SystemSelectionPresence.Id returns false, and one family with any other id returns
            // true.
            if (member.Equals(new DescriptionMember(typeof(ICurrentSystemSelection), PresenceType.Required)))
            {
                if (typedFamilies.Count != 1)
                {
                    return true;
                }

                // Single cannot throw here, because the count was checked to be exactly 1 just
                // above.
                var family = typedFamilies.Single();
                if (SystemSelectionPresence.Id != family.id)
                {
                    return true;
                }

                return false;
            }

            // Follows the same rule as the current-selection member, checked against
            // VisibleSystemsPresence.Id.
            if (member.Equals(new DescriptionMember(typeof(IVisibleSystemsSelection), PresenceType.Required)))
            {
                if (typedFamilies.Count != 1)
                {
                    return true;
                }

                var family = typedFamilies.Single();
                if (VisibleSystemsPresence.Id != family.id)
                {
                    return true;
                }

                return false;
            }

            // Follows the same rule again, checked against HighlightedSystemsPresence.Id.
            if (member.Equals(new DescriptionMember(typeof(IHighlightedSystems), PresenceType.Required)))
            {
                if (typedFamilies.Count != 1)
                {
                    return true;
                }

                var family = typedFamilies.Single();
                if (HighlightedSystemsPresence.Id != family.id)
                {
                    return true;
                }

                return false;
            }

            // A member that is not one of the three registered here never asks for a rebuild.
            return false;
        }

        private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType,
            IReadOnlyList<object> members)
        {
            // Each entry must be boxed as a (FamilyId, Type) tuple, or the cast throws
            // InvalidCastException. A list with fewer than three entries throws on indexing.
            var systemSelection = ((FamilyId id, Type type))members[0];
            var visibleSystems = ((FamilyId id, Type type))members[1];
            var highlightedSystems = ((FamilyId id, Type type))members[2];

            return new ViewCurrentSystemPresenceDescription(id, viewType,
                new Presence<ICurrentSystemSelection>(systemSelection.id, systemSelection.type),
                new Presence<IVisibleSystemsSelection>(visibleSystems.id, visibleSystems.type),
                new Presence<IHighlightedSystems>(highlightedSystems.id, highlightedSystems.type));
        }
    }
}
