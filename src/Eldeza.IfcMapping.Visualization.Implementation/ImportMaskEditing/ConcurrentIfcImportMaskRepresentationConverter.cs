/*
 * Converts an import mask between its stored form and the list of substrings the editor displays
 * and edits. The stored form is a mask string plus a dependency list. SplitToSubstrings walks the
 * pieces returned by DependencyFormatHelper.SplitExpression: pieces recognised as placeholders
 * become dependency substrings and all other pieces become text substrings. BuildMask goes the
 * other way, letting each substring write itself into an IfcImportMaskReferenceBuilder. The class
 * keeps no fields, so the one instance per project lifetime scope holds no state between calls.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.IfcMapping.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    /// <summary>
    /// Реализует конвертацию маски импорта для представления в виде <see cref="IIfcImportMaskSubstring"/>
    /// из представления для редактирования и сохранения в модели данных.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentIfcImportMaskRepresentationConverter :
                   IConcurrentIfcImportMaskRepresentationConverter
    {
        /// <inheritdoc/>
        public ConstantList<IIfcImportMaskSubstring> SplitToSubstrings(IfcMappingPropertyImportMask mask)
        {
            Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));
            // A mask with an empty dependency list is rejected here, so callers must handle that
            // case themselves. The editor view model, for example, wraps such a mask in a single
            // text substring instead of calling this method.
            Guard.ThrowIf.Argument.NegativeOrZero(mask.Dependencies.Count, nameof(mask));

            var substringsBuilder = ConstantList.CreateBuilder<IIfcImportMaskSubstring>();

            foreach (string substring in DependencyFormatHelper.SplitExpression(mask.Mask))
            {
                if (DependencyFormatHelper.IsDependencyPlaceholder(substring))
                {
                    IfcImportMaskDependencySubstring dependencySubstring;

                    // A placeholder whose index fails to parse or lies outside 0..Count-1 still
                    // becomes a substring, so its position is kept and it shows as an error. With
                    // one dependency, index 0 resolves to Dependencies[0], while index 1 becomes
                    // an invalid reference.
                    if (!DependencyFormatHelper.TryGetDependencyIndex(substring,
                         out int dependencyIndex) ||
                         dependencyIndex < 0 || dependencyIndex >= mask.Dependencies.Count)
                    {
                        dependencySubstring = IfcImportMaskDependencySubstring.CreateInvalidReference();
                    }
                    else
                    {
                        dependencySubstring = new IfcImportMaskDependencySubstring(
                            mask.Dependencies[dependencyIndex]);
                    }

                    substringsBuilder.Add(dependencySubstring);
                }
                else
                {
                    substringsBuilder.Add(new IfcImportMaskTextSubstring(substring));
                }
            }

            return substringsBuilder.MoveToConstant();
        }

        /// <inheritdoc/>
        public IfcMappingPropertyImportMask BuildMask(
                                                  ConstantList<IIfcImportMaskSubstring> substrings,
                                                  ConstantList<IfcMappingImportMaskDependency> dependencies,
                                                  out bool hasErrors)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(substrings.IsValid, nameof(substrings));
            Guard.ThrowIf.Argument.IsStructNotInitialized(dependencies.IsValid, nameof(dependencies));

            // The builder receives the dependency list unchanged and throws if it is empty. The
            // built mask carries this whole list, whichever dependencies the substrings actually
            // reference.
            var maskBuilder = new IfcImportMaskReferenceBuilder(dependencies);

            hasErrors = false;
            foreach (IIfcImportMaskSubstring substring in substrings)
            {
                // The flag accumulates over every substring, so one invalid reference marks the
                // whole result. Building still continues: an invalid dependency substring appends
                // its not-found text into the mask.
                hasErrors |= substring.HasError;
                substring.AddReferenceAndPlaceholder(maskBuilder);
            }

            return maskBuilder.Build();
        }
    }
}
