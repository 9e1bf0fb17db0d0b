/*
 * Adds call logging to one object that acts both as a plain documentation register fill-input
 * reader and as one typed for WorkingDrawingsRegisterTemplateEntries. The constructor casts that
 * object to both interfaces and keeps the two references. Read is forwarded through the typed view
 * and TemplatesType through the plain one. Each forwarded member is logged at Debug on entry and
 * on return with elapsed milliseconds. Failures are logged at Warning and rethrown.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.CadViewDocuments;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Common.Logging;
namespace Eldeza.CadTableView;
[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForWorkingDrawingsRegisterFillInputReader : IDocumentationRegisterFillInputReader, IDocumentationRegisterFillInputReader<WorkingDrawingsRegisterTemplateEntries>
{
    #region private constant variables

    /// <summary>
    /// Two views of the same object. The plain view serves TemplatesType and the typed view serves
    /// Read, so both must stay assigned from the one constructor argument.
    /// </summary>
    private readonly IDocumentationRegisterFillInputReader __item0;
    private readonly IDocumentationRegisterFillInputReader<WorkingDrawingsRegisterTemplateEntries> __item1;
    private readonly ILogger _logger;
    #endregion
    #region interface constructors

    /// <summary>
    /// Taking object lets one argument satisfy both interfaces. The null guard must precede the
    /// casts, because casting a null reference succeeds silently.
    /// </summary>
    internal CallLoggerForWorkingDrawingsRegisterFillInputReader(
        object __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger); 

    _logger = logger;
        // Either cast throws InvalidCastException if the object lacks that interface, so
        // construction fails early instead of at the first Read or property access.
        __item0 = (IDocumentationRegisterFillInputReader)__value;
        __item1 = (IDocumentationRegisterFillInputReader<WorkingDrawingsRegisterTemplateEntries>)__value;

    }
    #endregion
    #region public methods

    public DocumentationRegisterFillInputResult Read(DocumentationRegisterFillEntries<WorkingDrawingsRegisterTemplateEntries> source)
    {
        var methodName =$"Eldeza.CadTableView.{nameof(WorkingDrawingsRegisterFillInputReader)}.{nameof(Read)}";
        var methodParameters = new StringBuilder();
        methodParameters.Append($"Eldeza.CadViewDocuments.DocumentationRegisterFillEntries<Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries> {nameof(source)} = {source} ");
        _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, methodParameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
        // Only the typed interface serves Read. The source entries are passed along without
        // change.
        var methodResult = __item1.Read(source);
        stopWatch.Stop();
        _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, methodResult, stopWatch.ElapsedMilliseconds);
        return methodResult;

        }
        catch (Exception ex)
        {
            _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, ex);
            throw;
        }
    }

    public Type TemplatesType
    {
        get
        {var methodName =$"Eldeza.CadTableView.{nameof(WorkingDrawingsRegisterFillInputReader)}.get_TemplatesType";
            var methodParameters = new StringBuilder();
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, methodParameters.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
        // Each read reaches the wrapped reader and writes two Debug entries; this class keeps no
        // copy of the value.
        var propertyResult = __item0.TemplatesType;
        stopWatch.Stop();
        _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, propertyResult, stopWatch.ElapsedMilliseconds);
        return propertyResult;

            }
            catch(Exception ex)
            {
            _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, ex);
                throw;
            }

        }
    }
    #endregion
}
