using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using NewPlace = Eldeza.Constructions.Commands.NewRootConstructionAnalysis.NewPlace;
using OldConstruction = Eldeza.Constructions.Commands.RootConstructionReplacementAnalysis.OldConstruction;
using ValueOverride = Eldeza.Constructions.Commands.RootConstructionReplacementAnalysis.ValueOverride;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
    /// <summary>
    /// Значения свойств прежних конструкций, сложенные по месту пары в новом дереве
    /// и по ключу свойства.
    /// </summary>
    internal sealed class PairValueOverrides
    {
        /// <summary>Значение <see langword="null"/> — значения пар на этом поле разошлись.</summary>
        private readonly ConstantDictionary<(NewTreePlace Place, Eldeza.ModelsRepository.DataProvider.InstanceFieldId Key), ValueOverride>
            _transferredValueByPlaceAndProperty;

        private PairValueOverrides(
            ConstantDictionary<(NewTreePlace, Eldeza.ModelsRepository.DataProvider.InstanceFieldId), ValueOverride>
                transferredValueByPlaceAndProperty)
        {
            _transferredValueByPlaceAndProperty = transferredValueByPlaceAndProperty;
        }

        /// <summary>
        /// Собирает значения свойств прежних конструкций всех пар, у которых продукт
        /// прежней конструкции совпадает с продуктом нового места.
        /// </summary>
        /// <returns>
        /// Значения свойств по месту пары; если на одном поле одного места значения
        /// разных пар разошлись, для поля хранится <see langword="null"/>.
        /// </returns>
        internal static PairValueOverrides Collect(ReadOnlyList<(OldConstruction Old, NewPlace New)> pairs)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(pairs.IsValid, nameof(pairs));

            ConstantDictionary<(NewTreePlace, Eldeza.ModelsRepository.DataProvider.InstanceFieldId), ValueOverride>.Builder transferredValueByPlaceAndProperty =
                ConstantDictionary.CreateBuilder<(NewTreePlace, Eldeza.ModelsRepository.DataProvider.InstanceFieldId), ValueOverride>(0);

            // Pairs are read in order. The first value seen for a place and field is kept until a
            // later pair brings a different value group.
            foreach ((OldConstruction old, NewPlace place) in pairs)
            {
                // Значения переносятся только в место того же продукта.
                if (place.ProductId != old.ProductId)
                {
                    continue;
                }

                foreach (ValueOverride value in old.Overrides)
                {
                    (NewTreePlace Place, Eldeza.ModelsRepository.DataProvider.InstanceFieldId Key) placePropertyKey = (place.Place, value.PropertyKey);

                    // Once a key holds null it stays null, because a null is never replaced by a
                    // later value.
                    if (!transferredValueByPlaceAndProperty.TryGetValue(placePropertyKey, out ValueOverride alreadyTransferred))
                    {
                        transferredValueByPlaceAndProperty.Add(placePropertyKey, value);
                    }
                    else if (alreadyTransferred is not null && alreadyTransferred.ValueGroup != value.ValueGroup)
                    {
                        // Значения разных прежних конструкций на этом поле разошлись — выбирать нечего.
                        transferredValueByPlaceAndProperty[placePropertyKey] = null;
                    }
                }
            }

            return new PairValueOverrides(transferredValueByPlaceAndProperty.MoveToConstant());
        }
    }
}
