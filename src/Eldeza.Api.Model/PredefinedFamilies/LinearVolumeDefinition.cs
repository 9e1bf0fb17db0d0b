using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System.Linq.Expressions;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    /// <summary>
    /// Объем (линейное представление)
    /// </summary>
    [FamilyDefinitionId("371447f7-f63b-47eb-85df-d586f9ebc5ee")]
    public sealed class LinearVolumeDefinition : FamilyDefinitionBase
    {
        /// <summary>
        /// Length
        /// </summary>
        /// <value>Length</value>
        /// <remarks>Length</remarks>
        public IExchangePropertyDescription<Length> Length { get; } = new ExchangePropertyDescription<Length>("Length", "Length", "Geometry", "");

        /// <summary>
        /// Target length
        /// </summary>
        /// <value>Target length</value>
        /// <remarks>Target length</remarks>
        public IExchangePropertyDescription<Distance> TargetLength { get; } = new ExchangePropertyDescription<Distance>("TargetLength", "Target length", "Geometry", "");

        /// <summary>
        /// Является последним элементом трассы
        /// </summary>
        /// <value>Является последним элементом трассы</value>
        /// <remarks>Является последним элементом трассы</remarks>
        public IExchangePropertyDescription<bool> IsLastElement { get; } = new ExchangePropertyDescription<bool>("IsLastElement", "Is last trace segment", "Geometry", "");

        /// <summary>
        /// Входное сечение
        /// </summary>
        /// <value>Входное сечение</value>
        /// <remarks>Входное сечение</remarks>
        public IExchangePropertyDescription<PipeProfileType> InProfile { get; } = new ExchangePropertyDescription<PipeProfileType>("InProfile", "Input profile", "Input profile", "");

        /// <summary>
        /// Ширина
        /// </summary>
        /// <value>Ширина</value>
        /// <remarks>Ширина</remarks>
        public IExchangePropertyDescription<Length> InWidth { get; } = new ExchangePropertyDescription<Length>("InWidth", "Height", "Input profile", "");

        /// <summary>
        /// Высота
        /// </summary>
        /// <value>Высота</value>
        /// <remarks>Высота</remarks>
        public IExchangePropertyDescription<Length> InHeight { get; } = new ExchangePropertyDescription<Length>("InHeight", "Width", "Input profile", "");

        /// <summary>
        /// Выходное сечение
        /// </summary>
        /// <value>Выходное сечение</value>
        /// <remarks>Выходное сечение</remarks>
        public IExchangePropertyDescription<PipeProfileType> OutProfile { get; } = new ExchangePropertyDescription<PipeProfileType>("OutProfile", "Output profile", "Output profile", "");

        /// <summary>
        /// Ширина
        /// </summary>
        /// <value>Ширина</value>
        /// <remarks>Ширина</remarks>
        public IExchangePropertyDescription<Length> OutWidth { get; } = new ExchangePropertyDescription<Length>("OutWidth", "Height", "Output profile", "");

        /// <summary>
        /// Высота
        /// </summary>
        /// <value>Высота</value>
        /// <remarks>Высота</remarks>
        public IExchangePropertyDescription<Length> OutHeight { get; } = new ExchangePropertyDescription<Length>("OutHeight", "Width", "Output profile", "");

        /// <summary>
        /// Transformation
        /// </summary>
        /// <value>Transformation</value>
        /// <remarks>Element's coordinates and orientation</remarks>
        public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } = new ExchangePropertyDescription<TransformationMatrix>("Transformation", "Coordinates and orientation", "Graphic element", "");

        /// <summary>
        /// Инициализировать параметры
        /// </summary>
        public LinearVolumeDefinition()
        {
            // Initialize is called only after every property initializer in this class has run, so
            // all ten descriptions are assigned by then: length, target length, last-segment flag,
            // both profiles, the four profile sizes and the transformation. The input and output
            // cross-sections are kept as separate, parallel sets of properties under their own
            // groups, "Input profile" and "Output profile", so they stay distinct. Length is typed
            // as Length while TargetLength is typed as Distance, so the two are not
            // interchangeable. A property added later must use the same initializer pattern to
            // exist before this call.
            Initialize();
        }

        /// <summary>
        /// Family name
        /// </summary>
        protected override string FamilyName => "Linear volume";
    }
}
