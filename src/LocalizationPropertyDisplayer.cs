/// <summary>
/// Binds the generic property displayer to Localization types so it can be added as a component.
/// </summary>
public class LocalizationPropertyDisplayer : PropertyDisplayer<Localization, LocalizationEvent, LocalizationDisplayer>
{
}
