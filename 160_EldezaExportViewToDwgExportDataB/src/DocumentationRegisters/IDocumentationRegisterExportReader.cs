using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.DocumentationRegisters;

/// <summary>
/// Reads from a documentation set what one kind of documentation register is filled with.
/// </summary>
internal interface IDocumentationRegisterExportReader
{
    /// <summary>The register's name, without document suffix.</summary>
    string RegisterName { get; }

    bool TryRead(IRepositoryReadAccess readAccess, IReadOnlyProduct documentationSet, [MaybeNullWhen(false)] out DocumentationRegisterFillInput input);
}
