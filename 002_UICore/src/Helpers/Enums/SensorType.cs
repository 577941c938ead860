/*
 * Two sensor kinds, Dallas and Lls, with underlying values 0 and 1.
 */
namespace UI.Core.Helpers.Enums
{
    public enum SensorType
    {
        Dallas,
        Lls
    }
}
