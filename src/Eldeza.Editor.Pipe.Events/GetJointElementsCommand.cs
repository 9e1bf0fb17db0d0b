/*
 * Parameterless repository command whose output maps each JointElementProduct to a read-only list
 * of its JointElement entries.
 */
using System.Collections.Generic;
using Eldeza.Geometry.Axes;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Editor.Pipe.Events;

public sealed class GetJointElementsCommand : IRepositoryCommand<ConstantDictionary<JointElementProduct, IReadOnlyList<JointElement>>>
{
    public string Name => Resources.Strings.GetJointElementsCommand;
}
