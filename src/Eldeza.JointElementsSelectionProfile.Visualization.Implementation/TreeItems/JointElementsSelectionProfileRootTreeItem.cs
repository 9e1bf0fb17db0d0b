/*
 * Holds the root of a joint element selection profile tree: the profile's product id, its editable
 * name and catalog, and the product catalog that child element-type nodes query for their
 * available products. Both editable properties reject null and raise a property change. Only the
 * profile name also updates the node's displayed name. The base constructor receives the initial
 * profile name and a null parent.
 */
using Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.JointElementsSelectionProfile.Resources;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input;
using Prisarix.Common.Guard;
using BasicDataStrings = Eldeza.ModelsRepository.BasicData.Resources.Strings;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;

internal sealed class JointElementsSelectionProfileRootTreeItem
    : TemplateConfigurationTreeViewItemBase<SpecificJointElementSelectionProfileTreeItem>
    , IJointElementsSelectionProfileRootTreeItem
{
    private string _profileName;
    private string _catalog;

    public JointElementsSelectionProfileRootTreeItem(
        ProductId id,
        string profileName,
        string catalog,
        EditorJointElementsProductsCatalog productsCatalog)
        : base(profileName, null)
    {
        ThrowIf.Argument.IsNull(productsCatalog);
        ThrowIf.Argument.IsNull(catalog);
        ThrowIf.Argument.IsNull(profileName);

        Id = id;
        @_profileName = profileName;
        @_catalog = catalog;
        // Child nodes call GetAvailableProducts on this catalog in their constructors, so it is
        // set here and never replaced.
        ProductsCatalog = productsCatalog;
    }

    public ProductId Id { get; }

    public EditorJointElementsProductsCatalog ProductsCatalog { get; }

    [NameFromResourceInPropertyPage(nameof(Resources.Strings.ProfileName), typeof(Resources.Strings))]
    [CategoryFromResourceInPropertyPage(
        nameof(Strings.JointElementsSelectionProfile),
        typeof(Strings))]
    [ClarificationFromResourceInPropertyPage(
        nameof(Resources.Strings.JointElementsProfileNameDescription),
        typeof(Resources.Strings))]
    public string ProfileName
    {
        get => @_profileName;
        set
        {
            ThrowIf.Argument.IsNull(value);

            @_profileName = value;
            OnPropertyChanged(nameof(ProfileName));
            // The caption is replaced after the property notification, so the tree label follows
            // each new profile name.
            Name = new FormattedText(@_profileName);
        }
    }

    [NameFromResourceInPropertyPage(nameof(BasicDataStrings.Catalog), typeof(BasicDataStrings))]
    [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.Categorization), typeof(BasicDataStrings))]
    [ClarificationFromResourceInPropertyPage(
        nameof(BasicDataStrings.ProductCategoryHierarchyCatalogClarification),
        typeof(BasicDataStrings))]
    public string Catalog
    {
        get => @_catalog;
        set
        {
            ThrowIf.Argument.IsNull(value);

            // Unlike ProfileName, a catalog change leaves the node caption as it is.
            @_catalog = value;
            OnPropertyChanged(nameof(Catalog));
        }
    }
}
