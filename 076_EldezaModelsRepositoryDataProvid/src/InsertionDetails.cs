using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// What an insertion of a product instance carries beside the instance itself (a construction target, bindings to
/// keep or drop, ...), one detail per type.
/// </summary>
public sealed class InsertionDetails
{
    private readonly IReadOnlyList<object> _details;

    public InsertionDetails(IReadOnlyList<object> details)
    {
        Guard.ThrowIf.Argument.IsNull(details);
        _details = details;
    }

    /// <summary>
    /// An insertion with no details.
    /// </summary>
    public static InsertionDetails Empty { get; } = new([]);

    /// <summary>
    /// The detail of type <typeparamref name="T"/>, when the insertion carries one.
    /// </summary>
    public bool TryGet<T>([MaybeNullWhen(false)] out T detail)
    {
        detail = _details.OfType<T>().FirstOrDefault();
        return detail is not null;
    }
}
