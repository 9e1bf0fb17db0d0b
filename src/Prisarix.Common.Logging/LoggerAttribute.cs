using System;

namespace Prisarix.Common.Logging
{
  /// <summary>
  /// Names, at assembly level, a logging proxy the assembly holds for one of its classes.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
  public sealed class LoggerAttribute : Attribute
  {
    /// <summary>
    /// Takes the proxy's type.
    /// </summary>
    public LoggerAttribute(Type proxyType)
    {
      Guard.ThrowIf.Argument.IsNull(proxyType, nameof(proxyType));
      ProxyType = proxyType;
    }

    /// <summary>
    /// The logging proxy's type.
    /// </summary>
    public Type ProxyType { get; }
  }
}
