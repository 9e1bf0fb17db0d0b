namespace Eldeza.Infrastructure.Model;

/// <summary>
/// Describes the product and the machine it runs on, for error reports and feedback.
/// </summary>
public interface IEnvironmentInfoProvider
{
    string GenerateEnvironmentInfo();
}
