/*
 * Defines six cell directions with fixed values; Collector is 0, None is 1.
 */
namespace BririNix.Classes.World
{
    public enum CellDirections
    {
        Collector = 0,
        None = 1,
        Top = 2,
        Left = 3,
        Right = 4,
        Bottom = 5
    }
}
