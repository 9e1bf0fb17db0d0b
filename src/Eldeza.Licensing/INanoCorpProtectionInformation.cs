namespace Eldeza.Licensing;

/// <summary>
/// The corporate licence's feature under the Nano name, the one the start's licence check asks for.
/// </summary>
public interface INanoCorpProtectionInformation : ICorpProtectionInformation;
