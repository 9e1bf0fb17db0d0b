using System;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

public sealed partial class StampFieldValues
{
    /// <summary>
    /// Equal when both hold the same cells with the same texts, compared ordinally as the hash takes them.
    /// </summary>
    public bool Equals(StampFieldValues? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (_textsByCell.Count != other._textsByCell.Count)
        {
            return false;
        }

        foreach ((StampTemplateCellAddress address, string text) in _textsByCell)
        {
            if (!other._textsByCell.TryGetValue(address, out var otherText) || !string.Equals(text, otherText, StringComparison.Ordinal))
            {
                return false;
            }
        }

        return true;
    }
}
