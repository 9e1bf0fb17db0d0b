/*
 * Value-equal record describing a predefined family by its facade id, its family Type and its
 * name.
 */
using System;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;

namespace Eldeza.Collaboration.Merge.Data.Providers.Objects;

[PublicAPI]
internal sealed record PredefinedFamilyDescriptionData(FamilyFacadeId FacadeId, Type FamilyType, string Name) :
    IPredefinedFamilyDescriptionData;
