using System.Diagnostics.CodeAnalysis;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Substrings;

namespace Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors;

/// <summary>
/// Reads the mask editor's piece that starts at the index of a mask, for one kind of mask
/// reference.
/// </summary>
internal interface IMaskSubstringExtractor
{
    /// <summary>
    /// The placeholder letter this extractor reads.
    /// </summary>
    char Prefix { get; }

    bool TryCreateMaskSubstring(MaskWithDependencies mask, int index, CountersNames countersNames, [MaybeNullWhen(false)] out IMaskSubstring maskSubstring);
}
