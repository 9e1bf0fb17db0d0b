/*
 * Base for typed register table builders. Its InputType reports the concrete input type, and the
 * non-generic Build casts the incoming input to that type before calling the typed overload.
 */
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.Render;

/// <summary>
/// Строит промежуточное представление реестра документации для входных данных заданного типа.
/// </summary>
public abstract class DocumentationRegisterTableBuilderBase<TInput> : IDocumentationRegisterTableBuilder
    where TInput : DocumentationRegisterFillInput
{
    protected abstract DocumentationRegisterTable Build(TInput input);

    public Type InputType => typeof(TInput);

    public DocumentationRegisterTable Build(DocumentationRegisterFillInput input)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        // The cast throws InvalidCastException unless the runtime type is TInput or derives from
        // it. Null is rejected by the guard above.
        return Build((TInput)input);
    }
}
