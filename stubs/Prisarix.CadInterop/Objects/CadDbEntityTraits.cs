// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the display traits an entity of a drawing database carries.
using System.Runtime.CompilerServices;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects
{
    /// <summary>
    /// An entity's colour, transparency, layer, line type and line weight, as set on it; an entity nothing was set on
    /// keeps the host's defaults (by layer, no layer or line type id).
    /// </summary>
    public static class CadDbEntityTraits
    {
        private static readonly ConditionalWeakTable<ICadDbEntity, Traits> TraitsByEntity = new();

        public static void SetColor(this ICadDbEntity entity, Color color) => Of(entity).Color = color;

        public static void SetTransparency(this ICadDbEntity entity, Transparency transparency) => Of(entity).Transparency = transparency;

        /// <summary>
        /// Sets the entity's layer; the flag tells the host the id was checked beforehand.
        /// </summary>
        public static void SetLayer(this ICadDbEntity entity, ObjectId layerId, bool isValid) => Of(entity).LayerId = layerId;

        /// <summary>
        /// Sets the entity's line type; the flag tells the host the id was checked beforehand.
        /// </summary>
        public static void SetLineType(this ICadDbEntity entity, ObjectId lineTypeId, bool isValid) => Of(entity).LineTypeId = lineTypeId;

        /// <summary>
        /// Sets the entity's line weight; the flag tells the host the value was checked beforehand.
        /// </summary>
        public static void SetLineWeight(this ICadDbEntity entity, LineWeight lineWeight, bool isValid) => Of(entity).LineWeight = lineWeight;






        /// <summary>The entity's colour.</summary>
        public static Color Color(this ICadDbEntity entity) => Of(entity).Color;

        /// <summary>The entity's transparency.</summary>
        public static Transparency Transparency(this ICadDbEntity entity) => Of(entity).Transparency;

        /// <summary>The entity's line weight.</summary>
        public static LineWeight LineWeight(this ICadDbEntity entity) => Of(entity).LineWeight;

        private static Traits Of(ICadDbEntity entity) => TraitsByEntity.GetValue(entity, _ => new Traits());

        private sealed class Traits
        {
            public Color Color { get; set; } = new(0, 0, 0, ColorMode.ByLayer);

            public Transparency Transparency { get; set; } = Transparency.ByLayer();

            public ObjectId LayerId { get; set; } = ObjectId.Null;

            public ObjectId LineTypeId { get; set; } = ObjectId.Null;

            public LineWeight LineWeight { get; set; } = new(LineWeightValue.ByDefault, LineWeightMode.ByLayer);
        }
    }
}
