using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed record ReferenceAndAttachedDocumentsRegisterFillInput
    : DocumentationRegisterFillInput
{
    /// <summary>
    /// Initializes new instance of the <see cref="ReferenceAndAttachedDocumentsRegisterFillInput"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="content"/> is <see langword="null" />; <br/>
    /// <paramref name="registerTemplate"/> is <see langword="null" />.
    /// </exception>
    public ReferenceAndAttachedDocumentsRegisterFillInput(
        DocumentationRegisterContent content,
        TableTemplate registerTemplate)
        : base(content)
    {
        // Runs after the base constructor was given content, so it does not guard what the base
        // does with a null content.
        Guard.ThrowIf.Argument.IsNull(content, nameof(content));
        Guard.ThrowIf.Argument.IsNull(registerTemplate, nameof(registerTemplate));

        // The register template is kept alongside the content so the fill step has both the rows
        // and the table layout.
        RegisterTemplate = registerTemplate;
    }
    
    /// <summary>
    /// Шаблон таблицы регистра ссылочных и прилагаемых документов.
    /// </summary>
    public TableTemplate RegisterTemplate { get; }
}
