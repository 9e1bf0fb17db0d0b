/*
 * Configures a Roslyn source generator for view descriptions. Through overrides, it supplies its
 * base class with the attribute and base interface names, the constructor parameter text, and the
 * base class and info class names.
 */
using System;
using Eldeza.ProductDescriptions.Generation.MemberGenerators;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation
{
    [Generator]

    public sealed class ViewDescriptionImplementationGenerator : DescriptionImplementationGeneratorBase
    {
        protected override string TargetAttributeName => "ViewDescriptionAttribute";
        protected override string TargetBaseInterfaceName => "IViewDescription";
        protected override string ConstructorBaseDeclarations => "RepositoryObjectId id, Type viewType";
        protected override string ConstructorBaseParameters => "id, viewType";
        protected override string BaseClassName => "ViewDescriptionBase";
        protected override string DescriptionInfoClassName => "ViewDescriptionInfo";

        /// <summary>
        /// The base equality term compares Id with Equals and ViewType with ==.
        /// </summary>
        protected override string EqualityCheckingBaseImplementation
            => "Id.Equals(other.Id) && ViewType == other.ViewType";

        /// <summary>
        /// No wrapper factories are passed to the base.
        /// </summary>
        public ViewDescriptionImplementationGenerator() : base(Array.Empty<IFamilyWrapperGeneratorFactory>())
        {
        }
    }
}
