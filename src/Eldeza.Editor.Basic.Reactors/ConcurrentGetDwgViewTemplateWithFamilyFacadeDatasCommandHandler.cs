/*
 * Loads a DWG view template product by the id in the command and builds its template data through
 * the template provider. It pairs that data with all facade data, hidden facades included, read
 * through the same connection. Unlike the handlers that wrap failures in a fallible output, a
 * missing template product makes TryHandle return false with a null output.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.TemplateDataBuilder;
using Eldeza.Editor.Basic.Events;
using Eldeza.RepositoryCommands.Handlers.Base;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Editor.Basic.Reactors
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentGetDwgViewTemplateWithFamilyFacadeDatasCommandHandler
        : IConcurrentRepositoryCommandHandler<
            DwgViewTemplateWithFamilyFacadeDatas,
            GetDwgViewTemplateWithFamilyFacadeDatasCommand>
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentDwgViewTemplateByProductProvider _templateDataProvider;
        private readonly IConcurrentActualFamilyFacadesDataProvider _facadesDataProvider;

        public ConcurrentGetDwgViewTemplateWithFamilyFacadeDatasCommandHandler(
            IConcurrentRepository repository,
            IConcurrentDwgViewTemplateByProductProvider templateDataProvider,
            IConcurrentActualFamilyFacadesDataProvider facadesDataProvider)
        {
            Guard.ThrowIf.Argument.IsNull(facadesDataProvider);
            Guard.ThrowIf.Argument.IsNull(templateDataProvider);
            Guard.ThrowIf.Argument.IsNull(repository);

            _repository = repository;
            _templateDataProvider = templateDataProvider;
            _facadesDataProvider = facadesDataProvider;
        }

        public bool TryHandle(
            GetDwgViewTemplateWithFamilyFacadeDatasCommand input,
            [MaybeNullWhen(false)] out DwgViewTemplateWithFamilyFacadeDatas output)
        {
            Guard.ThrowIf.Argument.IsNull(input);

            // The connection is disposed when TryHandle returns on either path, after both
            // providers have finished reading through it.
            using (IRepositoryReadConnection connection = _repository.ReadConnection()) {
                if (!connection.TryGetProduct(input.DwgViewTemplateId, out IReadOnlyProduct? template)) {
                    output = null;
                    // false tells the caller this handler produced nothing; the
                    // MaybeNullWhen(false) annotation on output permits the null.
                    return false;
                }

                var dwgViewTemplate = _templateDataProvider.GetViewTemplate(template);

                // Facades are gathered only after the template product is found, so a missing
                // template skips this read entirely.
                ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> facadeDatas = _facadesDataProvider.GatherFacadesIncludingHidden(connection);

                output = new DwgViewTemplateWithFamilyFacadeDatas(dwgViewTemplate, facadeDatas);

                return true;
            }
        }
    }
}
