using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ExportViewToDwg.BasicData;

/// <summary>
/// The export data of a product view, or the messages telling why it was not built.
/// </summary>
public sealed class FallibleExportDataBuildResult
{
    private readonly ProductViewExportData? _data;
    private readonly string[] _errors;

    private FallibleExportDataBuildResult(ProductViewExportData? data, string[] errors)
    {
        _data = data;
        _errors = errors;
    }

    public static FallibleExportDataBuildResult Success(ProductViewExportData data)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        return new FallibleExportDataBuildResult(data, System.Array.Empty<string>());
    }

    public static FallibleExportDataBuildResult Fail(string reason)
    {
        Guard.ThrowIf.Argument.IsNull(reason);
        return new FallibleExportDataBuildResult(null, new[] { reason });
    }

    /// <summary>
    /// True with the data when it was built; false with the failure messages otherwise.
    /// </summary>
    public bool TryGetData([MaybeNullWhen(false)] out ProductViewExportData data, out ReadOnlyList<string> errors)
    {
        data = _data;
        errors = _errors;
        return data is not null;
    }
}
