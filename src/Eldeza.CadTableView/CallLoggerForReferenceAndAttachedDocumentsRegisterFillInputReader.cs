/*
 * Adds call logging to one object that acts as a documentation register fill-input reader, both in
 * its plain form and in its form typed for ReferenceAndAttachedDocumentsRegisterTemplateEntries.
 * The constructor takes that object once and keeps two typed references to it. Read goes through
 * the generic reference and TemplatesType through the plain one. Each member writes a Debug entry
 * on entry, times the forwarded call, and writes the result with elapsed milliseconds. A Warning
 * is logged before any exception is rethrown.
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
internal sealed class CallLoggerForReferenceAndAttachedDocumentsRegisterFillInputReader : IDocumentationRegisterFillInputReader, IDocumentationRegisterFillInputReader<ReferenceAndAttachedDocumentsRegisterTemplateEntries>
{
    #region private constant variables

    /// <summary>
    /// Both fields refer to the same instance, seen through two interfaces. The plain view serves
    /// TemplatesType and the generic view serves Read.
    /// </summary>
    private readonly IDocumentationRegisterFillInputReader __item0;
    private readonly IDocumentationRegisterFillInputReader<ReferenceAndAttachedDocumentsRegisterTemplateEntries> __item1;
    private readonly ILogger _logger;
    #endregion
    #region interface constructors

    /// <summary>
    /// The parameter is typed as object because it must be cast to two interfaces. The null guard
    /// runs first, since casting a null reference would succeed and only fail later.
    /// </summary>
    internal CallLoggerForReferenceAndAttachedDocumentsRegisterFillInputReader(
        object __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger); 

    _logger = logger;
        // Explicit casts throw InvalidCastException when the object lacks either interface, so a
        // reader implementing only one of them cannot be wrapped.
        __item0 = (IDocumentationRegisterFillInputReader)__value;
        __item1 = (IDocumentationRegisterFillInputReader<ReferenceAndAttachedDocumentsRegisterTemplateEntries>)__value;

    }
    #endregion
    #region public methods

    public DocumentationRegisterFillInputResult Read(DocumentationRegisterFillEntries<ReferenceAndAttachedDocumentsRegisterTemplateEntries> source)
    {
        var methodName =$"Eldeza.CadTableView.{nameof(ReferenceAndAttachedDocumentsRegisterFillInputReader)}.{nameof(Read)}";
        var methodParameters = new StringBuilder();
        methodParameters.Append($"Eldeza.CadViewDocuments.DocumentationRegisterFillEntries<Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries> {nameof(source)} = {source} ");
        _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, methodParameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
        // Read is served only through the generic interface. The source entries are passed on as
        // received.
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
        {var methodName =$"Eldeza.CadTableView.{nameof(ReferenceAndAttachedDocumentsRegisterFillInputReader)}.get_TemplatesType";
            var methodParameters = new StringBuilder();
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, methodParameters.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
        // Each read of the property reaches the wrapped reader and writes two Debug entries; the
        // value is not cached here.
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
