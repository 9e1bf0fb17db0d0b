using System.ComponentModel;

namespace Eldeza.Constructions.ClientCommands.SelectConstruction;

/// <summary>
/// The view model of the construction selection window: the choice, accepted once a construction is
/// picked. Written from its caller (Eldeza.CadConstructions.CadIntegration's insertion resolver), in no file of the first commit.
/// </summary>
public sealed class SelectConstructionViewModel : INotifyPropertyChanged
{
    public SelectConstructionViewModel(ConstructionChoice choice)
    {
        Guard.ThrowIf.Argument.IsNull(choice);

        Choice = choice;
        choice.PropertyChanged += (_, _) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanAccept)));
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public ConstructionChoice Choice { get; }

    /// <summary>
    /// The window is accepted only with a picked construction.
    /// </summary>
    public bool CanAccept => Choice.SelectedCandidate is not null;
}
