using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
namespace Eldeza.Bim.Descriptions
{
    #region Eldeza.Bim.Descriptions.ITableTemplateProductDescriptions
    #region ProductWithTableTemplateDescription
    [GeneratedDescriptionImplementation]
    public sealed class ProductWithTableTemplateDescription : ProductDescriptionBase, IProductWithTableTemplateDescription, IEquatable<ProductWithTableTemplateDescription>, INeedRebuildProvider
    {
        static ProductWithTableTemplateDescription()
        {
            var info = new ProductDescriptionInfo([
                       new DescriptionMember(typeof(ITableTemplate), PresenceType.AtLeastOne),
                       new DescriptionMember(typeof(ITableTemplateColumn), PresenceType.AtLeastOne),
                       new DescriptionMember(typeof(ITableTemplateRow), PresenceType.AtLeastOne),
                       new DescriptionMember(typeof(ITableTemplateCell), PresenceType.AtLeastOne),
                       new DescriptionMember(typeof(ITableTemplateMergedRegion), PresenceType.AtLeastOne),
                       new DescriptionMember(typeof(ITableTemplateTextStyle), PresenceType.AtLeastOne),
                   ], CreateFromMembers);
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithTableTemplateDescription), info);
        }

        public ProductWithTableTemplateDescription(RepositoryObjectId id, IReadOnlyList<ITableTemplate> Roots, IReadOnlyList<ITableTemplateColumn> Columns, IReadOnlyList<ITableTemplateRow> Rows, IReadOnlyList<ITableTemplateCell> Cells, IReadOnlyList<ITableTemplateMergedRegion> MergedRegions, IReadOnlyList<ITableTemplateTextStyle> TextStyles) : base(id)
        {
            this.Roots = Roots;
            this.Columns = Columns;
            this.Rows = Rows;
            this.Cells = Cells;
            this.MergedRegions = MergedRegions;
            this.TextStyles = TextStyles;
        }

        public IReadOnlyList<ITableTemplate> Roots { get; }
        public IReadOnlyList<ITableTemplateColumn> Columns { get; }
        public IReadOnlyList<ITableTemplateRow> Rows { get; }
        public IReadOnlyList<ITableTemplateCell> Cells { get; }
        public IReadOnlyList<ITableTemplateMergedRegion> MergedRegions { get; }
        public IReadOnlyList<ITableTemplateTextStyle> TextStyles { get; }
        public bool Equals(ProductWithTableTemplateDescription? other)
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
            return Id.Equals(other.Id) && Roots.SequenceEqual(other.Roots) && Columns.SequenceEqual(other.Columns) && Rows.SequenceEqual(other.Rows) && Cells.SequenceEqual(other.Cells) && MergedRegions.SequenceEqual(other.MergedRegions) && TextStyles.SequenceEqual(other.TextStyles);
        }
        public override bool Equals(object? obj) => Equals(obj as ProductWithTableTemplateDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(ITableTemplate), PresenceType.AtLeastOne)))
            {
                if (typedFamilies.Count != 0 || Roots.Count != 0)
                {
                    return true;
                }
                return false;
            }
            if (member.Equals(new DescriptionMember(typeof(ITableTemplateColumn), PresenceType.AtLeastOne)))
            {
                if (typedFamilies.Count != 0 || Columns.Count != 0)
                {
                    return true;
                }
                return false;
            }
            if (member.Equals(new DescriptionMember(typeof(ITableTemplateRow), PresenceType.AtLeastOne)))
            {
                if (typedFamilies.Count != 0 || Rows.Count != 0)
                {
                    return true;
                }
                return false;
            }
            if (member.Equals(new DescriptionMember(typeof(ITableTemplateCell), PresenceType.AtLeastOne)))
            {
                if (typedFamilies.Count != 0 || Cells.Count != 0)
                {
                    return true;
                }
                return false;
            }
            if (member.Equals(new DescriptionMember(typeof(ITableTemplateMergedRegion), PresenceType.AtLeastOne)))
            {
                if (typedFamilies.Count != 0 || MergedRegions.Count != 0)
                {
                    return true;
                }
                return false;
            }
            if (member.Equals(new DescriptionMember(typeof(ITableTemplateTextStyle), PresenceType.AtLeastOne)))
            {
                if (typedFamilies.Count != 0 || TextStyles.Count != 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            return new ProductWithTableTemplateDescription(id, Roots: ((IReadOnlyList<IFamilyFacadeBase>)members[0]).Cast<ITableTemplate>(), Columns: ((IReadOnlyList<IFamilyFacadeBase>)members[1]).Cast<ITableTemplateColumn>(), Rows: ((IReadOnlyList<IFamilyFacadeBase>)members[2]).Cast<ITableTemplateRow>(), Cells: ((IReadOnlyList<IFamilyFacadeBase>)members[3]).Cast<ITableTemplateCell>(), MergedRegions: ((IReadOnlyList<IFamilyFacadeBase>)members[4]).Cast<ITableTemplateMergedRegion>(), TextStyles: ((IReadOnlyList<IFamilyFacadeBase>)members[5]).Cast<ITableTemplateTextStyle>());
        }
    }
    #endregion
    #region ProductWithTableTemplatePresenceDescription
    [GeneratedDescriptionImplementation]
    public sealed class ProductWithTableTemplatePresenceDescription : ProductDescriptionBase, IProductWithTableTemplatePresenceDescription, IEquatable<ProductWithTableTemplatePresenceDescription>, INeedRebuildProvider
    {
        static ProductWithTableTemplatePresenceDescription()
        {
            var info = new ProductDescriptionInfo([
                       new DescriptionMember(typeof(ITableTemplate), PresenceType.ZeroOrMore),
                   ], CreateFromMembers);
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithTableTemplatePresenceDescription), info);
        }

        public ProductWithTableTemplatePresenceDescription(RepositoryObjectId id, IReadOnlyList<Presence<ITableTemplate>> TableTemplates) : base(id)
        {
            this.TableTemplates = TableTemplates;
        }

        public IReadOnlyList<Presence<ITableTemplate>> TableTemplates { get; }
        public bool Equals(ProductWithTableTemplatePresenceDescription? other)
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
            return Id.Equals(other.Id) && TableTemplates.SequenceEqual(other.TableTemplates);
        }
        public override bool Equals(object? obj) => Equals(obj as ProductWithTableTemplatePresenceDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(ITableTemplate), PresenceType.ZeroOrMore)))
            {
                if (TableTemplates.Count != typedFamilies.Count)
                {
                    return true;
                }
                var pos = 0;
                foreach (var typedFamily in typedFamilies)
                {
                    if (TableTemplates[pos].Id != typedFamily.Id)
                    {
                        return true;
                    }
                    pos++;
                }
                return false;
            }
            return false;
        }

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            return new ProductWithTableTemplatePresenceDescription(id, TableTemplates: ((IReadOnlyList<(FamilyId Id, Type Type)>)members[0]).Select(idWithType => new Presence<ITableTemplate>(idWithType.Id, idWithType.Type)).ToList());
        }
    }
    #endregion
    #endregion
    #region Eldeza.Bim.Descriptions.ITableViewProfileProductDescriptions
    #region ProductWithTableViewProfileDescription
    [GeneratedDescriptionImplementation]
    public sealed class ProductWithTableViewProfileDescription : ProductDescriptionBase, IProductWithTableViewProfileDescription, IEquatable<ProductWithTableViewProfileDescription>, INeedRebuildProvider
    {
        static ProductWithTableViewProfileDescription()
        {
            var info = new ProductDescriptionInfo([
                       new DescriptionMember(typeof(ITableViewProfile), PresenceType.ExactlyOne),
                       new DescriptionMember(typeof(IProductName), PresenceType.Optional),
                   ], CreateFromMembers);
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithTableViewProfileDescription), info);
        }

        public ProductWithTableViewProfileDescription(RepositoryObjectId id, Presence<ITableViewProfile> TableViewProfilePresence, IProductName? Name) : base(id)
        {
            this.TableViewProfilePresence = TableViewProfilePresence;
            this.Name = Name;
        }

        public Presence<ITableViewProfile> TableViewProfilePresence { get; }
        public IProductName? Name { get; }
        public bool Equals(ProductWithTableViewProfileDescription? other)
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
            return Id.Equals(other.Id) && TableViewProfilePresence.Equals(other.TableViewProfilePresence) && object.Equals(Name, other.Name);
        }
        public override bool Equals(object? obj) => Equals(obj as ProductWithTableViewProfileDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(ITableViewProfile), PresenceType.ExactlyOne)))
            {
                if (typedFamilies.Count != 1)
                {
                    return true;
                }
                var typedFamily = typedFamilies.Single();
                if (TableViewProfilePresence.Id != typedFamily.Id)
                {
                    return true;
                }
                return false;
            }
            if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.Optional)))
            {
            }
            return false;
        }

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            return new ProductWithTableViewProfileDescription(id, TableViewProfilePresence: new Presence<ITableViewProfile>(((ValueTuple<FamilyId, Type>)members[0]).Item1, ((ValueTuple<FamilyId, Type>)members[0]).Item2), Name: (IProductName?)members[1]);
        }
    }
    #endregion
    #endregion
    #region Eldeza.Bim.Descriptions.IReferenceAndAttachedDocumentsRegisterTemplatesProductDescriptions
    #region ReferenceAndAttachedDocumentsRegisterTemplatesProductDescription
    [GeneratedDescriptionImplementation]
    public sealed class ReferenceAndAttachedDocumentsRegisterTemplatesProductDescription : ProductDescriptionBase, IReferenceAndAttachedDocumentsRegisterTemplatesProductDescription, IEquatable<ReferenceAndAttachedDocumentsRegisterTemplatesProductDescription>, INeedRebuildProvider
    {
        static ReferenceAndAttachedDocumentsRegisterTemplatesProductDescription()
        {
            var info = new ProductDescriptionInfo([
                       new DescriptionMember(typeof(IReferenceAndAttachedDocumentsRegisterTemplates), PresenceType.Optional),
                   ], CreateFromMembers);
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IReferenceAndAttachedDocumentsRegisterTemplatesProductDescription), info);
        }

        public ReferenceAndAttachedDocumentsRegisterTemplatesProductDescription(RepositoryObjectId id, IReferenceAndAttachedDocumentsRegisterTemplates Templates) : base(id)
        {
            this.Templates = Templates;
        }

        public IReferenceAndAttachedDocumentsRegisterTemplates Templates { get; }
        public bool Equals(ReferenceAndAttachedDocumentsRegisterTemplatesProductDescription? other)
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
            return Id.Equals(other.Id) && object.Equals(Templates, other.Templates);
        }
        public override bool Equals(object? obj) => Equals(obj as ReferenceAndAttachedDocumentsRegisterTemplatesProductDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(IReferenceAndAttachedDocumentsRegisterTemplates), PresenceType.Optional)))
            {
            }
            return false;
        }

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            return new ReferenceAndAttachedDocumentsRegisterTemplatesProductDescription(id, Templates: (IReferenceAndAttachedDocumentsRegisterTemplates)members[0]);
        }
    }
    #endregion
    #endregion
}
