using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ServerUtils.ImportToProject;
using Eldeza.ServerUtils.ProgramRepository.Families;

using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.ProgramRepository.Products
{
    /// <summary>
    /// Источник параллельных программных изделий шаблонов журнала регистрации документов.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentDocumentationRegisterTemplatesProductLoader : ConcurrentProgramProductLoaderBase
    {
        /// <summary>
        /// Создает <see cref="ConcurrentDocumentationRegisterTemplatesProductLoader"/>.
        /// </summary>
        /// <param name="importHelper"> Помощник для импортирования данных в проект. </param>
        public ConcurrentDocumentationRegisterTemplatesProductLoader(IConcurrentImportToProjectRepositoryHelper importHelper, IConcurrentReadWriteStandardProductDataProvider templateProductDataProvider)
            : base(importHelper, templateProductDataProvider)
        {
            // These checks run only after the base constructor has already received both
            // arguments, so a null reaches the base first; whatever the base does with a null
            // happens before this guard can throw.
            Guard.ThrowIf.Argument.IsNull(templateProductDataProvider, nameof(templateProductDataProvider));
            // The order of the two guards decides which argument name the exception reports when
            // both are null: the data provider is named, not the import helper.
            Guard.ThrowIf.Argument.IsNull(importHelper, nameof(importHelper));
        }

        /// <summary>
        /// Возвращает имя репозитория изделий.
        /// </summary>
        public override string RepositoryName => "DocumentationRegisterTemplates";
    }
}
