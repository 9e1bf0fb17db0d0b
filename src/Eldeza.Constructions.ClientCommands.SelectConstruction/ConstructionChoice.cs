using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.Constructions.Commands;

namespace Eldeza.Constructions.ClientCommands.SelectConstruction;

/// <summary>
/// The constructions a product may be placed in and the one the user picked; written from its callers
/// (Eldeza.CadConstructions.CadIntegration's insertion resolver, Eldeza.Constructions.ClientCommands's map-to-construction model), in no file of the first commit.
/// </summary>
public sealed class ConstructionChoice : INotifyPropertyChanged
{
    private ConstructionCandidate? _selectedCandidate;

    public ConstructionChoice(string productName, IReadOnlyList<ConstructionCandidate> candidates)
    {
        Guard.ThrowIf.Argument.IsNull(productName);
        Guard.ThrowIf.Argument.IsNull(candidates);

        ProductName = productName;
        Candidates = candidates;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// The name of the product to place.
    /// </summary>
    public string ProductName { get; }

    /// <summary>
    /// The constructions offered.
    /// </summary>
    public IReadOnlyList<ConstructionCandidate> Candidates { get; }

    /// <summary>
    /// The picked construction; none until the user picks one.
    /// </summary>
    public ConstructionCandidate? SelectedCandidate
    {
        get => _selectedCandidate;
        set
        {
            if (ReferenceEquals(_selectedCandidate, value))
            {
                return;
            }

            _selectedCandidate = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedCandidate)));
        }
    }

    /// <summary>
    /// The text of a candidate as an option: its path, with a note when it holds a mapped instance of the
    /// product already (as Eldeza.Constructions.ClientCommands's copy rows describe their candidates).
    /// </summary>
    public string Describe(ConstructionCandidate candidate)
    {
        Guard.ThrowIf.Argument.IsNull(candidate);

        return candidate.HasMappedInstanceOfSameProduct
            ? string.Format(Resources.Strings.CandidateHasMappedInstanceOfProduct, candidate.Path.Text, ProductName)
            : candidate.Path.Text;
    }
}
