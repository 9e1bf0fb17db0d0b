/*
 * One selectable entry of the dialog: a place, creation from the file starting at a given root
 * node, or import without constructions. Only the field belonging to the option's own kind is set.
 * Each Try method hands out its stored value but returns true only for the matching kind.
 */
using Eldeza.Import.Commands.IfcModelConstructions;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal sealed class IfcModelConstructionChoiceOption
{
    /// <summary>
    /// A single shared instance; the model compares options by reference, so this property is the
    /// only way to refer to the without-constructions option.
    /// </summary>
    public static IfcModelConstructionChoiceOption WithoutConstructions { get; } =
        new IfcModelConstructionChoiceOption(OptionKind.WithoutConstructions, null, default);

    private enum OptionKind
    {
        OnPlace,
        CreatedFromFile,
        WithoutConstructions
    }

    private readonly OptionKind _kind;
    private readonly IfcModelConstructionChoicePlace? _place;
    private readonly IfcModelImportedConstructionTree.Node _creationRoot;

    private IfcModelConstructionChoiceOption(
        OptionKind kind,
        IfcModelConstructionChoicePlace? place,
        IfcModelImportedConstructionTree.Node creationRoot)
    {
        _kind = kind;
        _place = place;
        _creationRoot = creationRoot;
    }

    public bool IsWithoutConstructions => _kind == OptionKind.WithoutConstructions;

    /// <summary>
    /// Only places can be unacceptable, and a place is acceptable exactly when its candidate is
    /// completely aligned; the other two kinds are always acceptable.
    /// </summary>
    public bool IsAcceptable =>
        !TryGetPlace(out IfcModelConstructionChoicePlace place) || place.IsCompletelyAligned;

    public static IfcModelConstructionChoiceOption OnPlace(IfcModelConstructionChoicePlace place)
    {
        Guard.ThrowIf.Argument.IsNull(place);

        return new IfcModelConstructionChoiceOption(
            OptionKind.OnPlace,
            place,
            default);
    }

    public static IfcModelConstructionChoiceOption CreatedFromFile(IfcModelImportedConstructionTree.Node creationRoot)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(creationRoot.IsValid);

        return new IfcModelConstructionChoiceOption(OptionKind.CreatedFromFile, null, creationRoot);
    }

    public bool TryGetPlace([MaybeNullWhen(false)] out IfcModelConstructionChoicePlace place)
    {
        place = _place;
        // The null test lets callers treat the place as non-null whenever the method returns true.
        return _kind == OptionKind.OnPlace && place is not null;
    }

    public bool TryGetCreationRoot(out IfcModelImportedConstructionTree.Node creationRoot)
    {
        creationRoot = _creationRoot;
        return _kind == OptionKind.CreatedFromFile;
    }
}
