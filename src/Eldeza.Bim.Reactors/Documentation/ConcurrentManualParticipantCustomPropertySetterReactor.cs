/*
 * For each signed documentation sheet family the router reports, registers custom value setters on
 * the fields of participants 3 through 6. The constructor resolves the field ids once, turning
 * paired property expressions over ISignedDocumentationSheetBase into a visible id and an override
 * id for each participant's work type, surname and date. Subscribe attaches the callback that does
 * the registering. For each sheet id, every visible field is keyed to a new setter that carries
 * the sheet id and the matching override field id. Nothing is registered until Subscribe has been
 * called and the router fires.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Eldeza.Bim.Descriptions;
using Eldeza.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.DescriptionRouters.DescriptionRouters;

#nullable enable
namespace Eldeza.Bim.Reactors.Documentation;

[Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentManualParticipantCustomPropertySetterReactor : IConcurrentRepositoryDescriptionRouterSubscriber
{
    private readonly IConcurrentCustomPropertyInstanceValueSetterProvider _valueSetterProvider;
    /// <summary>
    /// Holds four entries, built once in the constructor and never changed afterwards, and is read
    /// again on every sheet callback.
    /// </summary>
    private readonly IEnumerable<ParticipantFieldIds> _participants;

    public ConcurrentManualParticipantCustomPropertySetterReactor(
        IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        // Both dependencies are checked before any field id lookup runs, so a null argument fails
        // here and never reaches the participant builders.
        Guard.ThrowIf.Argument.IsNull(valueSetterProvider);
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider);

        _valueSetterProvider = valueSetterProvider;

        // The order 3, 4, 5, 6 fixes the order in which each sheet's setters are registered.
        _participants = ConstantList.Create(
            Participant3(fieldIdProvider),
            Participant4(fieldIdProvider),
            Participant5(fieldIdProvider),
            Participant6(fieldIdProvider)).AsReadOnly();
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        // The chain narrows the callback to documentation set products, any view, and families
        // typed as ISignedDocumentationSheetBase; the second callback argument is ignored.
        router.ForProducts<IDocumentationSetDescription>().ForViews<IAnyViewDescription>()
            .ForFamilies<ISignedDocumentationSheetBase>().Do((id, _) =>
            {
                SetValueSetters(id);
            });
    }

    /// <summary>
    /// Each call makes 4 participants × 3 fields = 12 SetCustomValueSetter calls for the same sheet
    /// id.
    /// </summary>
    private void SetValueSetters(FamilyId sheetId)
    {
        foreach (var participant in _participants)
        {
            SetTextSetter(sheetId, participant.WorkType);
            SetTextSetter(sheetId, participant.Surname);
            SetDateSetter(sheetId, participant.Date);
        }
    }

    private void SetTextSetter(FamilyId sheetId, TextFieldIds field)
    {
        // The key is the visible field on this sheet instance, but the setter is built with the
        // override field id, so each visible field is tied to its own override field.
        _valueSetterProvider.SetCustomValueSetter(new InstanceFieldId(sheetId, field.VisibleFieldId),
            new ManualParticipantTextPropertyInstanceValueSetter(sheetId, field.OverrideFieldId));
    }

    private void SetDateSetter(FamilyId sheetId, DateFieldIds field)
    {
        // Same pairing as the text case, with the date setter type for the MonthYearDate fields.
        _valueSetterProvider.SetCustomValueSetter(new InstanceFieldId(sheetId, field.VisibleFieldId),
            new ManualParticipantDatePropertyInstanceValueSetter(sheetId, field.OverrideFieldId));
    }

    private static ParticipantFieldIds Participant3(IConcurrentFamilyFacadeFieldIdProvider provider)
    {
        // Participant3, for example, yields the pairs
        // Participant3WorkType/Participant3WorkTypeOverride,
        // Participant3Surname/Participant3SurnameOverride and
        // Participant3Date/Participant3DateOverride.
        return new ParticipantFieldIds(
            TextField(provider, s => s.Participant3WorkType, s => s.Participant3WorkTypeOverride),
            TextField(provider, s => s.Participant3Surname, s => s.Participant3SurnameOverride),
            DateField(provider, s => s.Participant3Date, s => s.Participant3DateOverride));
    }

    private static ParticipantFieldIds Participant4(IConcurrentFamilyFacadeFieldIdProvider provider)
    {
        return new ParticipantFieldIds(
            TextField(provider, s => s.Participant4WorkType, s => s.Participant4WorkTypeOverride),
            TextField(provider, s => s.Participant4Surname, s => s.Participant4SurnameOverride),
            DateField(provider, s => s.Participant4Date, s => s.Participant4DateOverride));
    }

    private static ParticipantFieldIds Participant5(IConcurrentFamilyFacadeFieldIdProvider provider)
    {
        return new ParticipantFieldIds(
            TextField(provider, s => s.Participant5WorkType, s => s.Participant5WorkTypeOverride),
            TextField(provider, s => s.Participant5Surname, s => s.Participant5SurnameOverride),
            DateField(provider, s => s.Participant5Date, s => s.Participant5DateOverride));
    }

    private static ParticipantFieldIds Participant6(IConcurrentFamilyFacadeFieldIdProvider provider)
    {
        return new ParticipantFieldIds(
            TextField(provider, s => s.Participant6WorkType, s => s.Participant6WorkTypeOverride),
            TextField(provider, s => s.Participant6Surname, s => s.Participant6SurnameOverride),
            DateField(provider, s => s.Participant6Date, s => s.Participant6DateOverride));
    }

    /// <summary>
    /// The lambdas are expression trees handed to FromPredefinedFacade, which turns each one into a
    /// DataValueFieldId; the first argument becomes the visible id and the second the override id.
    /// </summary>
    private static TextFieldIds TextField(IConcurrentFamilyFacadeFieldIdProvider provider,
        Expression<Func<ISignedDocumentationSheetBase, string?>> visibleField,
        Expression<Func<ISignedDocumentationSheetBase, string?>> overrideField)
    {
        return new TextFieldIds(
            provider.FromPredefinedFacade(visibleField),
            provider.FromPredefinedFacade(overrideField));
    }

    /// <summary>
    /// Differs from TextField only in the property type, NullableWrapperOfStruct of MonthYearDate,
    /// so the date lambdas type-check.
    /// </summary>
    private static DateFieldIds DateField(IConcurrentFamilyFacadeFieldIdProvider provider,
        Expression<Func<ISignedDocumentationSheetBase, Eldeza.CommonValueObjects.NullableWrapperOfStruct<CommonValueObjects.MonthYearDate>>> visibleField,
        Expression<Func<ISignedDocumentationSheetBase, Eldeza.CommonValueObjects.NullableWrapperOfStruct<CommonValueObjects.MonthYearDate>>> overrideField)
    {
        return new DateFieldIds(
            provider.FromPredefinedFacade(visibleField),
            provider.FromPredefinedFacade(overrideField));
    }

    /// <summary>
    /// Groups the three field pairs of one participant so SetValueSetters can treat every
    /// participant alike.
    /// </summary>
    private sealed record ParticipantFieldIds(
        TextFieldIds WorkType,
        TextFieldIds Surname,
        DateFieldIds Date);

    /// <summary>
    /// Text and date pairs are separate record types, so each can only be passed to its own setter
    /// method.
    /// </summary>
    private sealed record TextFieldIds(DataValueFieldId VisibleFieldId, DataValueFieldId OverrideFieldId);

    private sealed record DateFieldIds(DataValueFieldId VisibleFieldId, DataValueFieldId OverrideFieldId);
}
