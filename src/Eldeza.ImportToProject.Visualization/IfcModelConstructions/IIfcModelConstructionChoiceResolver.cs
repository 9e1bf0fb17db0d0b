using System.Diagnostics.CodeAnalysis;
using Eldeza.Import.Commands.IfcModelConstructions;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

/// <summary>
/// Chooses where the constructions of an IFC model go in the project, asking the user when there is a choice.
/// </summary>
internal interface IIfcModelConstructionChoiceResolver
{
    /// <summary>
    /// Returns false when the user declines to choose.
    /// </summary>
    bool TryResolve(IfcModelConstructionAnalysis analysis, IfcModelConstructionChoiceMode mode,
        [MaybeNullWhen(false)] out IfcModelConstructionChoice choice);
}
