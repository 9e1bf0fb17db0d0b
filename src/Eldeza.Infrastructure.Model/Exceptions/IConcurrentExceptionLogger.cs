namespace Eldeza.Infrastructure.Model.Exceptions;

/// <summary>
/// Takes errors from any thread and reports them in the background: logged first, then sent to
/// the support service with the additional information collected for them.
/// </summary>
public interface IConcurrentExceptionLogger
{
    void Post(Exception exception, AdditionalInformation? additionalInformation = default);
}
