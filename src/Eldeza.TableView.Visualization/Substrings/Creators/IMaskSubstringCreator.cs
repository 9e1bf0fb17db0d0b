namespace Eldeza.TableView.Visualization.Substrings.Creators;

/// <summary>
/// Creates the mask pieces of one kind from their arguments.
/// </summary>
public interface IMaskSubstringCreator<in TArgs, out TSubstring>
    where TSubstring : IMaskSubstring
{
    /// <summary>
    /// The piece for the arguments; counter pieces take their names from <paramref name="counterNames"/>.
    /// </summary>
    TSubstring Create(TArgs arg, CountersNames counterNames);

    /// <summary>
    /// The piece for arguments that refer to something unavailable.
    /// </summary>
    TSubstring CreateWithError(TArgs arg);
}
