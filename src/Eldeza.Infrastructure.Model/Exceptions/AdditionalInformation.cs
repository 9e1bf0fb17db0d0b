using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.Infrastructure.Model.Exceptions;

/// <summary>
/// Additional information gathered for a technical support request about an error.
/// </summary>
[PublicAPI]
[Serializable]
public sealed partial class AdditionalInformation
{
    public AdditionalInformation(bool isCanceled, IEnumerable<InformationField> information)
    {
        ThrowIf.Argument.IsNull(information);

        IsCanceled = isCanceled;
        Information = information.ToList();
    }

    /// <summary>
    /// Gets whether the user cancelled the gathering (and so the support request).
    /// </summary>
    public bool IsCanceled { get; }

    /// <summary>
    /// Gets the gathered fields in the order they were gathered.
    /// </summary>
    public IReadOnlyList<InformationField> Information { get; }
}
