/*
 * Answers a GetActualFamilyFacadeDatasCommand by opening a read connection to the repository and
 * returning the facade dictionary built by the facades data provider. The command's contents are
 * never read, and TryHandle returns true on every path that doesn't throw.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Editor.Basic.Reactors
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentGetActualFamilyFacadeDatasCommandHandler
        : IConcurrentRepositoryCommandHandler<
            ConstantDictionary<
                FamilyFacadeId, 
                IFamilyFacadeData>, 
            GetActualFamilyFacadeDatasCommand>
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentActualFamilyFacadesDataProvider _facadesDataProvider;

        public ConcurrentGetActualFamilyFacadeDatasCommandHandler(
            IConcurrentRepository repository,
            IConcurrentActualFamilyFacadesDataProvider facadesDataProvider)
        {
            Guard.ThrowIf.Argument.IsNull(facadesDataProvider);
            Guard.ThrowIf.Argument.IsNull(repository);

            _repository = repository;
            _facadesDataProvider = facadesDataProvider;
        }

        public bool TryHandle(
            GetActualFamilyFacadeDatasCommand input, 
            out ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> output) {
            // The connection stays open until GatherFacades returns and is disposed afterwards,
            // even if the provider throws; the finished dictionary is handed back after disposal.
            using (IRepositoryReadConnection connection = _repository.ReadConnection()) {
                // Uses GatherFacades, not GatherFacadesIncludingHidden, which the DWG view
                // template handler calls instead.
                output = _facadesDataProvider.GatherFacades(connection);

                return true;
            }
        }
    }
}
