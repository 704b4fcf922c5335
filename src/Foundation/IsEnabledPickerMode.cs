/*
 * Picks whether the enabled picker renders as a select (0) or as radio buttons (1).
 */
namespace Oblalix.Web.Foundation;

public enum IsEnabledPickerMode
{
    Select = 0,
    Radio = 1
}
