/*
 * Describes a view that combines a required current DWG view template and required DWG view
 * parameters with lists of blanket objects and two kinds of product-instance exclusions, plus
 * optional isometric parameters. The static constructor registers the member types, their presence
 * kinds and a factory under the interface type in a shared description map. The factory rebuilds
 * an instance from a positional member list. Equals compares identity, view type and every member.
 * NeedRebuild tells, for one registered member and the families now found for it, whether what
 * this instance stores no longer matches those families.
 */
namespace Eldeza.Bim.Descriptions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
    using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
    using Prisarix.Collections.WriteProtected.ReadOnly.Set;

    /// <summary>
    ///     Описание вида для прямого добавления состава
    /// </summary>
    [GeneratedDescriptionImplementationAttribute]
    public sealed class
        ViewForAddingObjectsByViewTemplateDescription : ViewDescriptionBase,
        IViewForAddingObjectsByViewTemplateDescription, IEquatable<ViewForAddingObjectsByViewTemplateDescription>,
        INeedRebuildProvider
    {
        /// <summary>
        /// Registers the six members and the factory for the interface type on first use of this
        /// class.
        /// </summary>
        static ViewForAddingObjectsByViewTemplateDescription()
        {
            // Each entry pairs a type with its presence kind, and NeedRebuild recognises a member
            // only by an equal type and presence pair. Changing a presence kind here therefore
            // also needs the matching check in NeedRebuild changed, or that member falls through
            // to the final false. The isometric parameters are registered as Many but stored as a
            // single nullable value.
            GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(
                typeof(IViewForAddingObjectsByViewTemplateDescription),
                new ViewDescriptionInfo(
                    new DescriptionMember[]
                    {
                        new(typeof(ICurrentDwgViewTemplate), PresenceType.RequiredSingle),
                        new(typeof(IBlanketObject), PresenceType.Many),
                        new(typeof(IProductInstanceExcludeFromApplyingLeadersByViewTemplate), PresenceType.Many),
                        new(typeof(IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate), PresenceType.Many),
                        new(typeof(IIsometricDwgViewParameters), PresenceType.Many),
                        new(typeof(IDwgViewParameters), PresenceType.RequiredSingle)
                    },
                    CreateFromMembers));
        }

        /// <inheritdoc />
        public ViewForAddingObjectsByViewTemplateDescription(RepositoryObjectId id, Type viewType,
            ICurrentDwgViewTemplate CurrentDwgViewTemplate, IReadOnlyList<IBlanketObject> BlanketObjects,
            IReadOnlyList<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>
                ProductInstanceExcludeFromApplyingLeadersByViewTemplates,
            IReadOnlyList<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate>
                ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates,
            IIsometricDwgViewParameters? IsometricDwgViewParameters, IDwgViewParameters DwgViewParameters) : base(id,
            viewType)
        {
            // Arguments are assigned as passed, with no null checks. Equals calls methods on the
            // template, the three lists and the view parameters, so none of those may be null for
            // comparison to work.
            this.CurrentDwgViewTemplate = CurrentDwgViewTemplate;
            this.BlanketObjects = BlanketObjects;
            this.ProductInstanceExcludeFromApplyingLeadersByViewTemplates =
                ProductInstanceExcludeFromApplyingLeadersByViewTemplates;
            this.ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates =
                ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates;
            // This is the only member allowed to be null. Equals compares it through the static
            // object.Equals, and NeedRebuild treats null as expecting zero families.
            this.IsometricDwgViewParameters = IsometricDwgViewParameters;
            this.DwgViewParameters = DwgViewParameters;
        }

        /// <summary>
        /// This factory is passed to the registration map. It is called with an object list whose
        /// list members arrive as IReadOnlyList&lt;IFamilyFacadeBase&gt; and whose single members
        /// arrive as the object itself. A value of the wrong runtime type at any position makes the
        /// cast throw InvalidCastException instead of producing a description.
        /// </summary>
        private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType,
            IReadOnlyList<object> members)
        {
            // Member positions follow the registration order in the static constructor: template,
            // blanket objects, the two exclusion lists, isometric parameters, then view
            // parameters; both lists must change together.
            return new ViewForAddingObjectsByViewTemplateDescription(id, viewType,
                (ICurrentDwgViewTemplate)members[0],
                FamilyFacadeExtensions.Cast<IBlanketObject>((IReadOnlyList<IFamilyFacadeBase>)members[1]),
                FamilyFacadeExtensions.Cast<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>(
                    (IReadOnlyList<IFamilyFacadeBase>)members[2]),
                FamilyFacadeExtensions.Cast<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate>(
                    (IReadOnlyList<IFamilyFacadeBase>)members[3]),
                FamilyFacadeExtensions.FirstOrDefault<IIsometricDwgViewParameters>(
                    (IReadOnlyList<IFamilyFacadeBase>)members[4]),
                (IDwgViewParameters)members[5]);
        }

        /// <inheritdoc />
        public bool Equals(ViewForAddingObjectsByViewTemplateDescription? other)
        {
            // A null argument is never equal. Checking it first keeps the member comparisons below
            // from dereferencing null.
            if (other is null)
            {
                return false;
            }

            // The same instance is equal to itself without comparing any members.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (GetType() != other.GetType())
            {
                return false;
            }

            // Lists are compared in order with SequenceEqual, so the same objects in a different
            // order make two descriptions unequal.
            return Id.Equals(other.Id) && ViewType == other.ViewType
                                       && CurrentDwgViewTemplate.Equals(other.CurrentDwgViewTemplate)
                                       && BlanketObjects.SequenceEqual(other.BlanketObjects)
                                       && ProductInstanceExcludeFromApplyingLeadersByViewTemplates.SequenceEqual(
                                           other.ProductInstanceExcludeFromApplyingLeadersByViewTemplates)
                                       && ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates.SequenceEqual(
                                           other.ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates)
                                       && Equals(IsometricDwgViewParameters, other.IsometricDwgViewParameters)
                                       && DwgViewParameters.Equals(other.DwgViewParameters);
        }

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            // The "as" cast turns an object of any other type into null, so the typed overload
            // returns false for it.
            return Equals(obj as ViewForAddingObjectsByViewTemplateDescription);
        }

        /// <inheritdoc />
        public ICurrentDwgViewTemplate CurrentDwgViewTemplate { get; }

        /// <inheritdoc />
        public IReadOnlyList<IBlanketObject> BlanketObjects { get; }

        /// <inheritdoc />
        public IReadOnlyList<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>
            ProductInstanceExcludeFromApplyingLeadersByViewTemplates { get; }

        /// <inheritdoc />
        public IReadOnlyList<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate>
            ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates { get; }

        /// <inheritdoc />
        public IIsometricDwgViewParameters? IsometricDwgViewParameters { get; }

        /// <inheritdoc />
        public IDwgViewParameters DwgViewParameters { get; }

        /// <inheritdoc />
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            // Required single members never trigger a rebuild here, whatever families are passed.
            if (member.Equals(new DescriptionMember(typeof(ICurrentDwgViewTemplate), PresenceType.RequiredSingle)))
            {
                return false;
            }

            if (member.Equals(new DescriptionMember(typeof(IBlanketObject), PresenceType.Many)))
            {
                // For list members any family now present, or any object stored before, forces a
                // rebuild; only an empty list that stays empty avoids one. For example, one stored
                // blanket object and an empty set still returns true.
                if (typedFamilies.Count != 0 || BlanketObjects.Count != 0)
                {
                    return true;
                }

                return false;
            }

            // Leader exclusions follow the same rule as blanket objects. For example, no stored
            // exclusions and a set of two families returns true, while no stored exclusions and an
            // empty set returns false.
            if (member.Equals(new DescriptionMember(typeof(IProductInstanceExcludeFromApplyingLeadersByViewTemplate),
                    PresenceType.Many)))
            {
                if (typedFamilies.Count != 0 || ProductInstanceExcludeFromApplyingLeadersByViewTemplates.Count != 0)
                {
                    return true;
                }

                return false;
            }

            // Graphic symbol exclusions use the same rule again, checked against their own stored
            // list.
            if (member.Equals(new DescriptionMember(
                    typeof(IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate),
                    PresenceType.Many)))
            {
                if (typedFamilies.Count != 0 ||
                    ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates.Count != 0)
                {
                    return true;
                }

                return false;
            }

            if (member.Equals(new DescriptionMember(typeof(IIsometricDwgViewParameters), PresenceType.Many)))
            {
                // A stored isometric value expects exactly one family, and a null value expects
                // none; any other count means the stored value no longer matches and the view is
                // rebuilt.
                if (IsometricDwgViewParameters is not null && typedFamilies.Count != 1)
                {
                    // For example, with a stored value and a set of two families this returns
                    // true. With a stored value and a set of one family the check fails, the null
                    // check below also fails, and the method returns false.
                    return true;
                }

                // For example, no stored value and one family returns true, because a value now
                // exists that was not stored.
                if (IsometricDwgViewParameters is null && typedFamilies.Count != 0)
                {
                    return true;
                }

                return false;
            }

            // View parameters, like the template, are required and single, so they never request a
            // rebuild.
            if (member.Equals(new DescriptionMember(typeof(IDwgViewParameters), PresenceType.RequiredSingle)))
            {
                return false;
            }

            // Members this description does not register never require a rebuild.
            return false;
        }
    }
}
