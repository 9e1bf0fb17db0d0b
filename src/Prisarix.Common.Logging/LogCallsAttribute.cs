using System;

namespace Prisarix.Common.Logging
{
  /// <summary>
  /// Помечает класс, вызовы которого записываются в журнал
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, Inherited = false)]
  public sealed class LogCallsAttribute : Attribute
  {
  }
}
