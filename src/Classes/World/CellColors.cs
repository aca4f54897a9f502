/*
 * Defines six cell colors with fixed integer values 0 through 5.
 */
namespace BririNix.Classes.World
{
    public enum CellColors
    {
        Blue = 0,
        Silver = 1,
        Green = 2,
        Orange = 3,
        Red = 4,
        Violet = 5
    }
}
