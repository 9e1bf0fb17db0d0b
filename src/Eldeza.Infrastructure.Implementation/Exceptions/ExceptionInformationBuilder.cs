/*
 * Turns an exception and a set of named fields into a BugInformation. The summary is the
 * exception's generated summary followed by ".R" and the branch version. The description is a text
 * block made of sections separated by fixed banner lines: the exception, each inner exception, any
 * loader exceptions, and the current stack trace. The environment text comes from the provider,
 * and the comment has one "Name: Value" line per field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Eldeza.Application;
using Eldeza.Infrastructure.Model;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix.Common.Guard;

namespace Eldeza.Infrastructure.Implementation.Exceptions;

/// <summary>
/// Построитель <see cref="BugInformation"/>
/// </summary>
public sealed class ExceptionInformationBuilder : IExceptionInformationBuilder
{
    /// <summary>
    /// These banner lines mark where each section of the description starts.
    /// </summary>
    private const string InnerExceptionTag = "===============================Inner Exception=====================================";
    private const string LoaderExceptionsTag = "===============================LoaderExceptions====================================";
    private const string ExceptionTag = "==================================Exception========================================";
    private const string StackTraceTag = "==================================Stack trace======================================";
    private readonly IApplicationInformation _applicationInformation;
    private readonly IEnvironmentInfoProvider _environmentInfoProvider;

    /// <summary>
    /// Инициализирует объект типа <see cref="ExceptionInformationBuilder"/>.
    /// </summary>
    /// <param name="environmentInfoProvider">Сервис сбора информации о текущем окружении</param>
    /// <param name="applicationInformation">Информация о приложении</param>
    public ExceptionInformationBuilder(IEnvironmentInfoProvider environmentInfoProvider, IApplicationInformation applicationInformation)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
        Guard.ThrowIf.Argument.IsNull(environmentInfoProvider, nameof(environmentInfoProvider));
        _environmentInfoProvider = environmentInfoProvider;
        _applicationInformation = applicationInformation;
    }

    private string BranchVersion => _applicationInformation.BranchVersion;

    /// <summary>
    /// Создает <see cref="BugInformation"/>.
    /// </summary>
    public BugInformation BuildInformation(Exception exception, IReadOnlyCollection<InformationField> additionalInformation)
    {
        Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));
        Guard.ThrowIf.Argument.IsNull(additionalInformation, nameof(additionalInformation));

        // For a generated summary "S" and BranchVersion "5", the summary is "S.R5".
        var summary = $"{exception.GenerateSummary()}.R{BranchVersion}";
        var description = GenerateExceptionDescription(exception);
        var environmentInformation = _environmentInfoProvider.GenerateEnvironmentInfo();
        var comment = GenerateComment(additionalInformation);

        return new BugInformation(summary, description, environmentInformation, comment);
    }

    private string GenerateComment(IReadOnlyCollection<InformationField> bugParameters)
    {
        var stringBuilder = new StringBuilder();
        foreach (var bugParameter in bugParameters)
        {
            // Lines follow the collection's order, and an empty collection gives an empty comment.
            stringBuilder.AppendLine($"{bugParameter.Name}: {bugParameter.Value}");
        }
            
        return stringBuilder.ToString();
    }

    private string GenerateExceptionDescription(Exception exception)
    {
        var exceptionStringBuilder = new StringBuilder();
        exceptionStringBuilder.AppendLine($"Exception: {exception}");
        var parentException = exception;
        // For a chain A→B→C, B and C are each written after their own inner-exception banner,
        // ending at the innermost exception.
        while (parentException.InnerException != null)
        {
            exceptionStringBuilder.AppendLine(InnerExceptionTag);
            exceptionStringBuilder.AppendLine(parentException.InnerException.ToString());
            parentException = parentException.InnerException;
        }

        // Only the top-level exception is checked for loader exceptions; a
        // ReflectionTypeLoadException nested as an inner exception gets no such section.
        if (exception is ReflectionTypeLoadException reflectionException && reflectionException.LoaderExceptions is not null)
        {
            exceptionStringBuilder.AppendLine(LoaderExceptionsTag);
            // Entries of LoaderExceptions can be null, in which case an empty line is written.
            foreach (var loaderException in reflectionException.LoaderExceptions)
            {
                exceptionStringBuilder.AppendLine(ExceptionTag);
                exceptionStringBuilder.AppendLine(loaderException?.ToString());
            }
        }

        exceptionStringBuilder.AppendLine(StackTraceTag);
        // Environment.StackTrace is the stack of the thread calling this builder at this moment,
        // not the stack where the exception was thrown.
        exceptionStringBuilder.AppendLine(Environment.StackTrace);
            
        return exceptionStringBuilder.ToString();
    }
}
