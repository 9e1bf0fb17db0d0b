/*
 * Wraps the per-cell map of stamp field texts so that it can be compared as a value.
 * Equals(object) forwards to the typed Equals.
 */
using JetBrains.Annotations;

using Eldeza.ModelsRepository.BasicData.Documentation;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.CadViewDocuments.Stamps;

public sealed partial class StampFieldValues
    : IEquatable<StampFieldValues>
{
    [JetBrains.Annotations.NotNull]
    private readonly ConstantDictionary<StampTemplateCellAddress, string> _textsByCell;

    /// <summary>
    ///     Textos de los campos de un sello por celda de la plantilla.
    /// </summary>
    public StampFieldValues(ConstantDictionary<StampTemplateCellAddress, string> textsByCell)
    {
        // The map is a struct, so a default instance is rejected through its IsValid flag.
        Guard.ThrowIf.Argument.IsStructNotInitialized(textsByCell.IsValid);
        _textsByCell = textsByCell;
    }

    public override bool Equals(object obj) => obj is StampFieldValues other && Equals(other);

    public override int GetHashCode()
    {
        var hash = 0;

        // XOR makes the hash independent of enumeration order, so equal maps hash alike. An empty
        // map hashes to 0.
        foreach((StampTemplateCellAddress address, string text) in _textsByCell)
        {
            // Texts are hashed ordinally, so texts that differ only in case get different hashes.
            hash ^= HashCode.Combine(address, StringComparer.Ordinal.GetHashCode(text));
        }

        return hash;
    }
}
