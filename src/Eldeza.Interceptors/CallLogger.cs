namespace Eldeza.Interceptors
{
    /// <summary>
    /// The call-logging interceptor kind named by <see cref="GeneratedProxyAttribute"/>.
    /// </summary>
    public static class CallLogger;
}
