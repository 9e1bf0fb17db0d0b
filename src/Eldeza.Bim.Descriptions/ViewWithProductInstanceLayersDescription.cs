/*
 * Implements IViewWithProductInstanceLayersDescription as an immutable view description that holds
 * a list of user-defined product instance layers. The static constructor registers the interface
 * type in GeneratedDescriptionsMap with one Maybe member and the CreateFromMembers factory; by C#
 * rules it runs the first time this class is touched. The factory turns the member values, given
 * in registered order, into an instance. Equals compares id, view type and the layer sequence.
 * NeedRebuild answers true for the layer member unless both the found families and the held layers
 * are empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class ViewWithProductInstanceLayersDescription : ViewDescriptionBase,
                                                                   IViewWithProductInstanceLayersDescription,
                                                                   IViewDescription,
                                                                   IEquatable<ViewWithProductInstanceLayersDescription>,
                                                                   INeedRebuildProvider
    {
        static ViewWithProductInstanceLayersDescription()
        {
            // The order of this array fixes each value's index in the members list handed to
            // CreateFromMembers; with a single entry, the layers arrive as members[0].
            GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(
                                                              typeof(IViewWithProductInstanceLayersDescription),
                                                              new ViewDescriptionInfo(new[]
                                                                                      {
                                                                                          new DescriptionMember(typeof(IProductInstanceUserDefinedLayer),
                                                                                                                PresenceType.Maybe),
                                                                                      },
                                                                                      CreateFromMembers));
        }

        public ViewWithProductInstanceLayersDescription(
            RepositoryObjectId id,
            Type viewType,
            IReadOnlyList<IProductInstanceUserDefinedLayer> Layers) : base(id,
                                                                           viewType)
        {
            this.Layers = Layers;
        }

        /// <summary>
        /// Set once by the constructor without a null check; Equals and NeedRebuild both
        /// dereference it, so it must not be null.
        /// </summary>
        public IReadOnlyList<IProductInstanceUserDefinedLayer> Layers { get; }

        public bool Equals(ViewWithProductInstanceLayersDescription other)
        {
            if(other is null) return false;
            if(ReferenceEquals(this,
                               other)) return true;
            // Layers are compared element by element in order, so [A, B] against [B, A] makes two
            // descriptions unequal even when id and view type match.
            return GetType() == other.GetType() &&
                   Id.Equals(other.Id) &&
                   ViewType == other.ViewType &&
                   Layers.SequenceEqual(other.Layers);
        }

        public override bool Equals(object obj) { return Equals(obj as ViewWithProductInstanceLayersDescription); }

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            // Only counts are tested, never which families were found: no families and no layers
            // gives false, while one found family and one held layer still gives true.
            if(member.Equals(new(typeof(IProductInstanceUserDefinedLayer),
                                 PresenceType.Maybe)))
            {
                return typedFamilies.Count is not 0 || Layers.Count is not 0;
            }

            // Any member other than the registered layer member yields false.
            return default;
        }

        /// <summary>
        /// members[0] must be an IReadOnlyList&lt;IFamilyFacadeBase&gt;, otherwise the explicit
        /// cast throws InvalidCastException; its entries are passed on typed as
        /// IProductInstanceUserDefinedLayer.
        /// </summary>
        private static IViewDescription CreateFromMembers(
            RepositoryObjectId id,
            Type viewType,
            IReadOnlyList<object> members) { return new ViewWithProductInstanceLayersDescription(id, viewType, ((IReadOnlyList<IFamilyFacadeBase>)members[0]).Cast<IProductInstanceUserDefinedLayer>()); }
    }
}
