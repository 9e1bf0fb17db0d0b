/*
 * Wraps one object that must implement the generic and non-generic
 * IPropertyFilterExpressionConverter and the WPF IValueConverter, and logs the IValueConverter
 * calls made through it. Convert and ConvertBack each log their name and four arguments at Debug
 * level, then time the forwarded call with a Stopwatch. They log the result with the elapsed
 * milliseconds. On an exception they log a Warning and rethrow it. The wrapped object is fixed at
 * construction, and both methods reach it through the IValueConverter field.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class
  CallLoggerForPropertyFilterExpressionConverter
  : global::Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter<global::Eldeza.DwgViewLayoutTemplate.DwgViewTemplatePropertyFilter>,
    global::Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter,
    global::System.Windows.Data.IValueConverter
{
  #region друзья

  /// <summary>
  /// The three fields refer to the same object passed to the constructor, each typed as one of the
  /// implemented interfaces.
  /// </summary>
  private readonly global::Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter __item0;

  private readonly global::Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter<global::Eldeza.DwgViewLayoutTemplate.DwgViewTemplatePropertyFilter>
    __item1;

  private readonly global::System.Windows.Data.IValueConverter __item2;

  private readonly global::Prisarix.Common.Logging.ILogger _logger;

  internal
    CallLoggerForPropertyFilterExpressionConverter(
      object __value,
      global::Prisarix.Common.Logging.ILogger logger)
  {
    // Only null is checked here; whether the object implements the interfaces is left to the casts
    // below.
    global::Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
    global::Guard.ThrowIf
      .Argument
      .IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
    this._logger = logger;
    // Each explicit cast throws InvalidCastException when the object lacks that interface, so
    // construction succeeds only for an object implementing all three.
    __item0
      = (global::Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter)__value; // self
    __item1
      = (global::Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter<global::Eldeza.DwgViewLayoutTemplate.DwgViewTemplatePropertyFilter>)__value; // friends
    __item2 = (global::System.Windows.Data.IValueConverter)__value; // friends
  }

  #endregion
  #region методы

  public object Convert(
    object value,
    global::System.Type targetType,
    object parameter,
    global::System.Globalization.CultureInfo culture)
  {
    const string MethodName =
      "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.PropertyFilterExpressionConverter.Convert";

    var arguments = new global::System.Text.StringBuilder();
    // Each argument goes through ToString, with null rendered as empty text; a CultureInfo prints
    // its name, for example en-US.
    arguments.Append($"object value = {value} ");
    arguments.Append($"System.Type targetType = {targetType} ");
    arguments.Append($"object parameter = {parameter} ");
    arguments.Append($"System.Globalization.CultureInfo culture = {culture} ");
    this._logger
      .Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    // Timing starts after the call log, so the measurement covers only the forwarded conversion.
    var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

    try
    {
      // Forwarded through the IValueConverter view of the wrapped object, which is the same
      // instance held by the other two fields.
      var result = this.__item2.Convert(
        value,
        targetType,
        parameter,
        culture);

      stopWatch.Stop();

      this._logger
        .Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopWatch.ElapsedMilliseconds);

      return result;
    }
    catch (global::System.Exception exception)
    {
      this._logger
        .Warning("{MethodName} throws {@Exception}", MethodName, exception);
      // A bare throw rethrows the original exception with its stack trace, so the caller sees it
      // as if there were no wrapper.
      throw;
    }
  }

  public object ConvertBack(
    object value,
    global::System.Type targetType,
    object parameter,
    global::System.Globalization.CultureInfo culture)
  {
    // The logged name refers to PropertyFilterExpressionConverter, not this wrapper, matching the
    // naming used by Convert.
    const string MethodName =
      "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.PropertyFilterExpressionConverter.ConvertBack";

    var arguments = new global::System.Text.StringBuilder();
    arguments.Append($"object value = {value} ");
    arguments.Append($"System.Type targetType = {targetType} ");
    arguments.Append($"object parameter = {parameter} ");
    arguments.Append($"System.Globalization.CultureInfo culture = {culture} ");
    this._logger
      .Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

    try
    {
      // Forwarded to the same IValueConverter field as Convert, so both directions reach one
      // instance.
      var result = this.__item2.ConvertBack(
        value,
        targetType,
        parameter,
        culture);

      stopWatch.Stop();

      this._logger
        .Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopWatch.ElapsedMilliseconds);

      return result;
    }
    catch (global::System.Exception exception)
    {
      this._logger
        .Warning("{MethodName} throws {@Exception}", MethodName, exception);
      throw;
    }
  }

  #endregion
}
