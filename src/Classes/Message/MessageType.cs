/*
 * Defines thirteen message kinds with explicit values 0 through 12, so each name maps to a fixed
 * integer.
 */
namespace BririNix.Classes.Message
{
    public enum MessageType
    {
        Violet = 0,
        Orange = 1,
        Green = 2,
        Black = 3,
        EvoSilver = 4,
        EvoGreen = 5,
        EvoOrange = 6,
        EvoViolet = 7,
        SilverPlus = 8,
        GreenPlus = 9,
        OrangePlus = 10,
        VioletPlus = 11,
        AdMessage = 12
    }
}
