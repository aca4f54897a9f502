/*
 * Defines five mouse buttons, Left through Extra2, with values 0 to 4.
 */
namespace BririNix.Managers.Input
{
    public enum MouseButtons
    {
        Left = 0,
        Middle = 1,
        Right = 2,
        Extra1 = 3,
        Extra2 = 4
    }
}
