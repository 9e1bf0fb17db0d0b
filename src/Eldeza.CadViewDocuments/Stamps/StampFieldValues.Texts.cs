using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

public sealed partial class StampFieldValues
{
    /// <summary>
    /// Gets the field text of the template cell at <paramref name="address"/>.
    /// </summary>
    /// <returns><see langword="true"/> when the stamp has a value for that cell; otherwise, <see langword="false"/>.</returns>
    public bool TryGetText(StampTemplateCellAddress address, [NotNullWhen(true)] out string? text)
        => _textsByCell.TryGetValue(address, out text);
}
