namespace Eldeza.Container.Implementation;

/// <summary>
/// The container's own view of a registration builder.
/// </summary>
internal interface IRegistrationBuilderInternal : IRegistrationBuilder
{
    bool IsAsSelf { get; }

    bool IsExternallyOwned { get; }

    /// <summary>
    /// Wraps resolved instances in their interceptor proxies; logging proxies only when asked.
    /// </summary>
    IRegistrationBuilderInternal EnableInterfaceInterceptors(bool enableLoggingInterceptors);
}
