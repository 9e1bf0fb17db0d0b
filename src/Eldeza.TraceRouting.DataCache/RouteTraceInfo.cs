/*
 * Gathers the target product id with the joint element catalog and the trace product, system,
 * level and selection profile data in one record.
 */
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TraceRouting.DataCache;

public sealed record RouteTraceInfo(ProductId TargetProductId, JointElementsCatalog JointElementsCatalog, TraceProductsInfo TraceProductsInfo, TraceSystemsInfo TraceSystemsInfo, TraceLevelsInfo TraceLevelsInfo, JointElementsSelectionProfilesData JointElementsSelectionProfiles);
