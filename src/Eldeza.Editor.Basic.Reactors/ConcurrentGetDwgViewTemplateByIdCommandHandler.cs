/*
 * Looks up a product by id over a read connection and has the template provider build its view
 * template from it, reporting a missing product as a failed output rather than an exception. One
 * handler instance serves each matching project lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.DwgViewLayoutTemplate.TemplateDataBuilder;
using Eldeza.Editor.Basic.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors;

/// <summary>
/// Answers with the view template of the given product, or fails when the project holds no product of that id.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetDwgViewTemplateByIdCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ViewDesignTemplate>, GetDwgViewTemplateByIdCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentDwgViewTemplateByProductProvider _templateDataProvider;

    public ConcurrentGetDwgViewTemplateByIdCommandHandler(IConcurrentRepository repository, IConcurrentDwgViewTemplateByProductProvider templateDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(templateDataProvider);
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
        _templateDataProvider = templateDataProvider;
    }

    /// <summary>
    /// Returns true in every case, so this handler claims each command of this type; success or
    /// failure travels only in the output.
    /// </summary>
    public bool TryHandle(GetDwgViewTemplateByIdCommand input, out IFallibleCommandOutput<ViewDesignTemplate> output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        using IRepositoryReadConnection connection = _repository.ReadConnection();
        // The using declaration keeps the connection open until the method returns, so the
        // provider builds the template while the product is still readable.
        output = connection.TryGetProduct(input.DwgViewTemplateId, out IReadOnlyProduct? template)
            ? FallibleCommandOutput.Success(_templateDataProvider.GetViewTemplate(template))
            : FallibleCommandOutput.Fail<ViewDesignTemplate>(Events.Resources.Strings.FailedToGetProduct);

        return true;
    }
}
