/*
 * Pairs a family description id with its facade data, compared by value.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ServerUtils.ProgramRepository.Families;

public readonly record struct ProgramFamilyData(InstanceId FamilyDescriptionId, IFamilyFacadeData Data);
