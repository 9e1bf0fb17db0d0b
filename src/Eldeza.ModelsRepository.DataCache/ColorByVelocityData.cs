/*
 * Wraps a single colour value, with a shared instance for the case of no colour.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class ColorByVelocityData : IColorByVelocityData
    {
        public ColorByVelocityData(Color value)
        {
            Value = value;
        }

        /// <summary>
        /// Shared instance whose Value is null, standing for no colour.
        /// </summary>
        public static readonly ColorByVelocityData Empty = new ColorByVelocityData(null);

        public Color Value { get; }
    }
}
