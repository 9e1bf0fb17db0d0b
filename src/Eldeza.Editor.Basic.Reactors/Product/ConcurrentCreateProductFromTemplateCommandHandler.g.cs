#region

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.ProgramRepository;using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Prisarix.Common.Guard;

#endregion

namespace Eldeza.Editor.Basic.Reactors.Product;

#pragma warning disable CS1591

/// <summary>
///     Represents the concurrent handler which creates products from templates.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentCreateProductFromTemplateCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput,
    CreateProductFromTemplateCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentProgramRepositoriesImportHelper _repositoriesImportHelper;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ConcurrentCreateProductFromTemplateCommandHandler"/> class.
    /// </summary>
    /// <param name="repositoriesImportHelper">The concurrent program repositories import helper.</param>
    /// <param name="repository">The repository.</param>
    /// <exception cref="ArgumentNullException">
    ///     Throws <see cref="ArgumentNullException"/> exception if <paramref name="repositoriesImportHelper"/>
    ///     or <paramref name="repository"/> was null.
    /// </exception>
    public ConcurrentCreateProductFromTemplateCommandHandler(
        IConcurrentProgramRepositoriesImportHelper repositoriesImportHelper,
        IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repositoriesImportHelper);
        Guard.ThrowIf.Argument.IsNull(repository);

        _repositoriesImportHelper = repositoriesImportHelper;
        _repository = repository;
    }

    /// <summary>
    ///     Tries handles the specified input.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <param name="output">Empty parameter</param>
    /// <returns>
    ///     Returns <c>true</c> if command handle succeeded.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    ///     Throws <see cref="ArgumentNullException"/> exception if <paramref name="input"/>
    ///     was null.
    /// </exception>
    public bool TryHandle(CreateProductFromTemplateCommand input,
        out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        var result = false;
        var committed = _repository.TryExecuteTransaction(
            connection =>
            {
                result = _repositoriesImportHelper.TryCreateProductFromTemplate(input.ProductId,
                    connection.GetCloningRepositoryAccess());
            },
            TransactionDescription.AddingNewProductFromTemplate);
        output = new EmptyOutput();
        return committed && result;
    }
}

#pragma warning restore CS1591
