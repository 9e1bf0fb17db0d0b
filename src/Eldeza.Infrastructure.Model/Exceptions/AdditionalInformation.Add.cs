namespace Eldeza.Infrastructure.Model.Exceptions;

/// <summary>
/// Joining the information collected for an error with information given when it was posted.
/// </summary>
public sealed partial class AdditionalInformation
{
    /// <summary>
    /// Both lists of fields, this one's first; cancelled if either is.
    /// </summary>
    public AdditionalInformation Add(AdditionalInformation other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return new AdditionalInformation(IsCanceled || other.IsCanceled, Information.Concat(other.Information));
    }
}
