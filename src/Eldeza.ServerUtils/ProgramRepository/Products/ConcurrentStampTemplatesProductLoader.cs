using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ServerUtils.ImportToProject;
using Eldeza.ServerUtils.ProgramRepository.Families;

using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.ProgramRepository.Products
{
    /// <summary>
    /// Источник параллельных программных изделий шаблонов штампов.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentStampTemplatesProductLoader : ConcurrentProgramProductLoaderBase
    {
        /// <summary>
        /// Создает <see cref="ConcurrentStampTemplatesProductLoader"/>.
        /// </summary>
        /// <param name="importHelper"> Помощник для импортирования данных в проект. </param>
        public ConcurrentStampTemplatesProductLoader(IConcurrentImportToProjectRepositoryHelper importHelper, IConcurrentReadWriteStandardProductDataProvider templateProductDataProvider)
            : base(importHelper, templateProductDataProvider)
        {
            // Both null checks run after the base constructor has already been handed the same
            // arguments, so any null handling in the base comes first and this guard only fires if
            // the base let the null through.
            Guard.ThrowIf.Argument.IsNull(templateProductDataProvider, nameof(templateProductDataProvider));
            // With both arguments null, the exception names the data provider, because that guard
            // runs first.
            Guard.ThrowIf.Argument.IsNull(importHelper, nameof(importHelper));
        }

        /// <summary>
        /// Возвращает имя репозитория изделий.
        /// </summary>
        public override string RepositoryName => "StampTemplates";
    }
}
