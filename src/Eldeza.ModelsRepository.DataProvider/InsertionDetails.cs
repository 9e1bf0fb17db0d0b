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

    /// <summary>
    /// These details with <paramref name="detail"/> in place of the one of its type.
    /// </summary>
    public InsertionDetails With(object detail)
    {
        Guard.ThrowIf.Argument.IsNull(detail);

        var details = new List<object>(_details.Count + 1);
        details.AddRange(_details.Where(existing => existing.GetType() != detail.GetType()));
        details.Add(detail);
        return new InsertionDetails(details);
    }
}
