using System.Diagnostics.CodeAnalysis;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding;

/// <summary>
/// Builds the export data of one product view.
/// </summary>
internal interface IConcurrentSingleViewExportDataBuilder
{
    /// <summary>
    /// False with a message when the view's product or the view cannot be read.
    /// </summary>
    bool TryBuild(RepositoryWriteAccess access, ViewId viewId, [MaybeNullWhen(false)] out SingleViewExportData data, out string errorMessage);
}
