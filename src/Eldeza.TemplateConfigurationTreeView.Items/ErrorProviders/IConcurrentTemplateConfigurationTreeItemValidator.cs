/*
 * Declares the validation contract that the call logging proxy implements and forwards to. Its one
 * method reports whether a family filter item has errors and gives the message through an out
 * parameter.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.Enumerators;
using Prisarix.StructLinq;
using Eldeza.Localization;
using static Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyListStatic;
using static Eldeza.TemplateConfigurationTreeView.Items.Resources.Strings;
using Eldeza.Interceptors;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;

[InterceptorProxy]
public interface IConcurrentTemplateConfigurationTreeItemValidator
{
    bool DoesFamilyFilterHaveErrors(
        TemplateConfigurationFamilyFilterItem familyFilterItem,
        out string error);
}
