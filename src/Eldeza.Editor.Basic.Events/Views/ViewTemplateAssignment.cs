using System;

namespace Eldeza.Editor.Basic.Events.Views
{
    /// <summary>
    /// Which view template settings an <see cref="UpdateViewTemplateAssignmentCommand"/> changes for product instances:
    /// assigning a leader or graphic symbol lets the view template apply it to them again, excluding keeps it from them.
    /// Flags of leaders and symbols combine in one command.
    /// </summary>
    [Flags]
    public enum ViewTemplateAssignment
    {
        /// <summary>
        /// The view template applies its leaders to the instances.
        /// </summary>
        AssignLeader = 1,

        /// <summary>
        /// The view template applies no leaders to the instances.
        /// </summary>
        ExcludeLeader = 2,

        /// <summary>
        /// The view template applies its graphic symbol to the instances.
        /// </summary>
        AssignGraphicSymbol = 4,

        /// <summary>
        /// The view template applies no graphic symbol to the instances.
        /// </summary>
        ExcludeGraphicSymbol = 8,
    }
}
