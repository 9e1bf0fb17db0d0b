using System.Text;
using Eldeza.Application;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Implementation.Resources;
using Eldeza.Infrastructure.Model;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Infrastructure.Implementation;

/// <summary>
/// Реализация <see cref="IEnvironmentInfoProvider"/>.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
public sealed class EnvironmentInfoProvider : IEnvironmentInfoProvider
{
    /// <summary>
    /// Объект, содержащий информацию текущем приложении и его окружении.
    /// </summary>
    private readonly IApplicationInformation _applicationInformation;

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="EnvironmentInfoProvider"/>.
    /// </summary>
    /// <param name="applicationInformation">Объект, содержащий информацию о текущем приложении и его окружении.</param>
    public EnvironmentInfoProvider(IApplicationInformation applicationInformation)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation);

        _applicationInformation = applicationInformation;
    }

    /// <inheritdoc cref="IEnvironmentInfoProvider.GenerateEnvironmentInfo"/>
    public string GenerateEnvironmentInfo()
    {
        var sb = new StringBuilder();

        // Each AppendLine ends its entry with a line break, so the result holds one line per entry
        // in this order: product name, product version, then operating system.
        sb.AppendLine(Strings.Продукт(_applicationInformation.ProductName));

        // This reports the bitness of the running process, which can differ from the operating
        // system's: a 32-bit process on a 64-bit system gives "x86" here and "x64" below.
        var productPlatform = Environment.Is64BitProcess ? "x64" : "x86";
        sb.AppendLine(Strings.ВерсияПродукта(productPlatform, _applicationInformation.ProductVersion));

        // The operating system's bitness is checked on its own because it does not follow from the
        // process's bitness.
        var osPlatform = Environment.Is64BitOperatingSystem ? "x64" : "x86";
        sb.AppendLine(Strings.ВерсияОС(Environment.OSVersion, osPlatform));


        return sb.ToString();
    }
}

/// <summary>
/// Класс, осуществляющий логирование вызова методов объекта <see cref="IEnvironmentInfoProvider"/>.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class
    CallLoggerForEnvironmentInfoProvider : IEnvironmentInfoProvider
{
    /// <summary>
    /// Объект, который реализует переопределенный класс.
    /// </summary>
    private readonly IEnvironmentInfoProvider __item0;

    /// <summary>
    /// Объект, используемый для логирования сообщений.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="CallLoggerForEnvironmentInfoProvider"/>.
    /// </summary>
    /// <param name="__value">Объект, который реализует переопределенный класс.</param>
    /// <param name = "logger" >Объект, используемый для логирования сообщений.</param>
    internal CallLoggerForEnvironmentInfoProvider(
        IEnvironmentInfoProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    /// <inheritdoc cref="IEnvironmentInfoProvider.GenerateEnvironmentInfo"/>
    public string GenerateEnvironmentInfo()
    {
        // The name is a fixed string rather than taken by reflection, so the log names the wrapped
        // implementation, not this wrapper.
        string methodName =
            "Eldeza.Infrastructure.Implementation.EnvironmentInfoProvider.GenerateEnvironmentInfo";
        // The method has no parameters, so the arguments text stays empty. It is still logged so
        // every wrapper writes the same message shape.
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = __item0.GenerateEnvironmentInfo();
            // The watch is stopped before logging so the time covers only the wrapped call.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName,
                result, stopwatch.ElapsedMilliseconds
            );
            return result;
        }
        catch (Exception ex)
        {
            // A failure is logged as a warning and rethrown with "throw;", which keeps the
            // original stack trace, so callers see the same exception.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
