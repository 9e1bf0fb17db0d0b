/*
 * Record-struct value equality over both types lets this key the publisher set and dictionaries;
 * ToString gives readable text.
 */
using System.ComponentModel;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal readonly record struct PublisherDefinition(Type TargetType, Type EventArgsType)
{
  [Localizable(false)]
  public override string ToString() =>
    $"{nameof(TargetType)}: {TargetType}, {nameof(EventArgsType)}: {EventArgsType}";
}
