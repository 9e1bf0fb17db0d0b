/*
 * Pairs a selection profile's product id with its display name.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.JointElementsSelectionProfile.Data;

public sealed record JointElementsSelectionProfileDescription(ProductId Id, string Name);
