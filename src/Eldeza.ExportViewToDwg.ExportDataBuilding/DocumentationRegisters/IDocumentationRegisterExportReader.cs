using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.DocumentationRegisters;

/// <summary>
/// Reads from a documentation set what one kind of documentation register is filled with.
/// </summary>
internal interface IDocumentationRegisterExportReader
{
    /// <summary>The register's name, without document suffix.</summary>
    string RegisterName { get; }

    /// <summary>The view's registers of this kind, grouped by documentation set and pagination.</summary>
    ConstantDictionary<DocumentationSetWithPagination, ConstantList<FamilyId>.Builder> GetRegisterIdsBySetAndPagination(IReadOnlyProductView view);

    bool TryRead(IRepositoryReadAccess readAccess, IReadOnlyProduct documentationSet, [MaybeNullWhen(false)] out DocumentationRegisterFillInput input);
}
