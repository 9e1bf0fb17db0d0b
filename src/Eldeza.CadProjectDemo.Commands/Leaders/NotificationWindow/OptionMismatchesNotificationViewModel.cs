/*
 * Holds the data shown by the option mismatch window: a layout flag that picks the header wording
 * and a read-only list of family mismatches.
 */
using System;
using System.Collections.Generic;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadProjectDemo.Commands.Leaders.NotificationWindow;

internal sealed class OptionMismatchesNotificationViewModel
{
    public OptionMismatchesNotificationViewModel(Boolean isGraphicalLayout, ConstantList<FamiliesMismatchInfo> mismatches)
    {
        // A default ConstantList is rejected, so Mismatches never wraps an uninitialized list.
        Guard.ThrowIf.Argument.IsStructNotInitialized(mismatches.IsValid);

        IsGraphicalLayout = isGraphicalLayout;
        Mismatches = mismatches.AsReadOnly();
    }

    public Boolean IsGraphicalLayout { get; }

    public String HeaderText => IsGraphicalLayout ? Strings.LeaderTemplateDoesNotMatchAnyFilterFromGraphicalLayout : Strings.LeaderTemplateDoesNotMatchAnyProductInstance;

    public IReadOnlyList<FamiliesMismatchInfo> Mismatches { get; }
}
