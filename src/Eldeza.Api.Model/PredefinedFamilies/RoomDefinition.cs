/*
 * Describes the Room family as four typed exchange property descriptions, all grouped under
 * "Room": a string number, a string name, a Length height and a list of 3D reference points. The
 * constructor calls Initialize only after all four auto-property initializers have assigned their
 * descriptions.
 */
using System.Collections.Generic;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    /// <summary>
    /// Attaches this family's fixed identifier string, which differs from the one on each of the
    /// other definition classes alongside it.
    /// </summary>
    [
    FamilyDefinitionId("deb913b5-c719-490a-848a-dbc71a21542d")
    ]
    public sealed class RoomDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Room";

        /// <summary>
        /// The first argument repeats the property name, the second is the readable label, the
        /// third is the group, and the fourth is an empty description.
        /// </summary>
        public IExchangePropertyDescription<string> Number { get; } =
            new ExchangePropertyDescription<string>(
                "Number",
                "Room number",
                "Room",
                ""
            );

        public IExchangePropertyDescription<string> Name { get; } =
            new ExchangePropertyDescription<string>(
                "Name",
                "Room name",
                "Room",
                ""
            );

        public IExchangePropertyDescription<Length> Height { get; } =
            new ExchangePropertyDescription<Length>(
                "Height",
                "Height",
                "Room",
                ""
            );

        /// <summary>
        /// The value is a whole IReadOnlyList&lt;Position3D&gt;, not a single position, so a room
        /// carries any number of reference points in one value.
        /// </summary>
        public IExchangePropertyDescription<IReadOnlyList<Position3D>> ReferencePoints { get; } =
            new ExchangePropertyDescription<IReadOnlyList<Position3D>>(
                "ReferencePoints",
                "Reference points",
                "Room",
                ""
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public RoomDefinition()
        {
            // Property initializers run before this constructor body, so Initialize sees all four
            // descriptions already assigned.
            Initialize();
        }
    }
}
