/*
 * A named node of the choice tree that only groups children; it passes an empty remark, so
 * HasRemark is false, and it carries no option of its own.
 */
using System.Collections.Generic;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal sealed class IfcModelConstructionChoiceBranchViewModel : IfcModelConstructionChoiceNodeViewModel
{
    internal IfcModelConstructionChoiceBranchViewModel(string name, IReadOnlyList<IfcModelConstructionChoiceNodeViewModel> children)
        : base(name, string.Empty, children)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(children);
    }
}
