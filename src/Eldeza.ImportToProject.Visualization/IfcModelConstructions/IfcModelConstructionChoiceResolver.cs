/*
 * Decides where the constructions of an analysed IFC model go, either without asking or through a
 * modal dialog. TryResolve first requires that the analysis has a minimal root. It then tries
 * TryChooseWithoutWindow, which settles the choice when the existing root has at most one
 * insertion target, unless update mode finds no target there while some root candidate offers one.
 * Otherwise it builds a choice model, wraps it in the window's view model and shows the dialog.
 * The choice is read from that model only when the dialog is accepted.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Functional;
using Eldeza.Import.Commands.IfcModelConstructions;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcModelConstructionChoiceResolver : IIfcModelConstructionChoiceResolver
{
    private readonly IModalWindowService _modalWindowService;

    public IfcModelConstructionChoiceResolver(IModalWindowService modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);

        _modalWindowService = modalWindowService;
    }

    public bool TryResolve(IfcModelConstructionAnalysis analysis, IfcModelConstructionChoiceMode mode,
        [MaybeNullWhen(false)] out IfcModelConstructionChoice choice)
    {
        Guard.ThrowIf.Argument.IsNull(analysis);
        Guard.ThrowIf.Precondition
            .Failed(analysis.TryGetMinimalRoot(out _), "The constructions of the file must have a minimal root");

        if (TryChooseWithoutWindow(analysis, mode, out choice))
            return true;

        var model = new IfcModelConstructionChoiceModel(analysis, mode);
        var window = new IfcModelConstructionChoiceWindow(new IfcModelConstructionChoiceViewModel(model));

        // GetValueOrDefault turns a null dialog result into false, so closing the window without
        // accepting returns false and leaves choice at its default.
        if (!_modalWindowService.ShowDialogOnOwner(window).GetValueOrDefault())
            return false;

        choice = model.GetChoice();
        return true;
    }

    private static bool TryChooseWithoutWindow(IfcModelConstructionAnalysis analysis, IfcModelConstructionChoiceMode mode,
        [MaybeNullWhen(false)] out IfcModelConstructionChoice choice)
    {
        var existingRoot = analysis.ExistingRoot;

        // Without an existing root there is nothing to place into, and with two or more insertion
        // targets the user has to pick one, so both cases fall through to the window.
        if (!existingRoot.HasValue || existingRoot.Value.InsertionTargets.Count > 1)
        {
            choice = default;
            return false;
        }

        var targets = existingRoot.Value.InsertionTargets;

        // Example: in update mode the existing root has zero targets, but one root candidate has
        // two. Inserting would then be possible, so the user is asked instead of silently updating
        // without insertion.
        if (targets.Count == 0 && mode == IfcModelConstructionChoiceMode.Update && HasCandidateWithInsertionTarget(analysis))
        {
            choice = default;
            return false;
        }

        // At this point there are zero or one targets: exactly one becomes the insertion target,
        // and zero gives a place with no insertion.
        var place = new IfcModelConstructionChoicePlace(existingRoot.Value,
            targets.Count == 1 ? targets[0] : Optional<IfcModelConstructionInsertionTarget>.None);

        return place.TryGetChoice(out choice);
    }

    private static bool HasCandidateWithInsertionTarget(IfcModelConstructionAnalysis analysis)
    {
        foreach (var candidate in analysis.RootCandidates)
        {
            if (candidate.InsertionTargets.Count > 0)
                return true;
        }

        return false;
    }
}
