using System.Windows.Documents;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Resources;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    /// <summary>
    /// Реализует <see cref="IIfcImportMaskSubstring"/> для ссылки на зависимость.
    /// </summary>
    internal sealed class IfcImportMaskDependencySubstring : IIfcImportMaskSubstring
    {
        /// <summary>
        /// Text shown and written back into the mask for a reference that could not be resolved;
        /// the validator then flags it as an invalid placeholder.
        /// </summary>
        private static readonly string DependencyNotFoundString =
            "<" + Strings.ParameterNotFound + ">";

        /// <summary>
        /// Инициализирует новый экземпляр класса ссылки на указанную зависимость.
        /// </summary>
        /// <param name="dependency">Зависимость, на которую указывает подстрока.</param>
        public IfcImportMaskDependencySubstring(IfcMappingImportMaskDependency dependency)
        {
            Guard.ThrowIf.Argument.IsNull(dependency, nameof(dependency));

            Dependency = dependency;
        }

        /// <summary>
        /// Leaves Dependency null; reached only through CreateInvalidReference.
        /// </summary>
        private IfcImportMaskDependencySubstring()
        {
        }

        /// <summary>
        /// Возвращает экземпляр подстроки, представляющий зависимость, для которой отсутствует ссылка.
        /// </summary>
        public static IfcImportMaskDependencySubstring CreateInvalidReference()
        {
            return new IfcImportMaskDependencySubstring();
        }

        /// <summary>
        /// Возвращает зависимость из ограничения соответствия, на которую указывает подстрока.
        /// Если ссылка указана неверно, возвращает <see langword="null"/>.
        /// </summary>
        public IfcMappingImportMaskDependency? Dependency { get; }

        /// <inheritdoc/>
        public string Text =>
            Dependency is null
                ? DependencyNotFoundString
                : string.IsNullOrEmpty(Dependency.IfcPropertySetName)
                    ? "<" + Dependency.IfcPropertyName + ">"
                    : $"<{Dependency.IfcPropertySetName}.{Dependency.IfcPropertyName}>";

        /// <inheritdoc/>
        public bool HasError => Dependency is null;

        /// <inheritdoc/>
        public Inline GetInline() => new IfcImportMaskInline(this);

        /// <inheritdoc/>
        public void AddReferenceAndPlaceholder(
                    IfcImportMaskReferenceBuilder referenceBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(referenceBuilder, nameof(referenceBuilder));

            // An invalid reference is written as plain text rather than as a dependency
            // placeholder, so the rebuilt mask still shows where the broken reference was.
            if (Dependency is null)
            {
                referenceBuilder.Append(DependencyNotFoundString);
            }
            else
            {
                referenceBuilder.AppendDependency(Dependency);
            }
        }
    }
}
