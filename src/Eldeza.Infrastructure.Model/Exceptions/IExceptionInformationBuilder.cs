namespace Eldeza.Infrastructure.Model.Exceptions;

/// <summary>
/// Builds the report of an error from the exception and the collected information fields.
/// </summary>
public interface IExceptionInformationBuilder
{
    BugInformation BuildInformation(Exception exception, IReadOnlyCollection<InformationField> additionalInformation);
}
