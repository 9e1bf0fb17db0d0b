/*
 * Contract for checking whether a view-template assignment is already applied to a product
 * instance on a view.
 */
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.AssignmentByViewTemplate;

public interface IConcurrentViewTemplateAssignmentChecker
{
    bool IsAlreadyApplied(
        ViewTemplateAssignment assignment,
        ViewId viewId,
        ProductInstanceId id);
}
