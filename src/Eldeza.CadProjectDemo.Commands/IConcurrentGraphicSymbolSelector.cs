/*
 * Two ways to select element graphic symbols with a prompt. TrySelectElementGraphicSymbol picks
 * one representation; when it returns false, the out value may be null.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadProjectDemo.Commands;

public interface IConcurrentGraphicSymbolSelector
{
    bool TrySelectElementGraphicSymbol(
        CadEnvironment environment,
        ProjectDocumentCommandParameters parameters,
        string prompt,
        [MaybeNullWhen(false)] out ElementGraphicSymbolViewRepresentation graphicSymbolRepresentation);

    /// <summary>
    /// Returns the family ids of the selected graphic symbols as a constant list, rather than the
    /// representations themselves.
    /// </summary>
    ConstantList<FamilyId> SelectElementGraphicSymbols(
        CadEnvironment environment,
        ProjectDocumentCommandParameters parameters,
        string prompt);
}
