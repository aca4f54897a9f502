/*
 * Defines four spell colors valued 0 through 3; these numbers differ from the same-named
 * CellColors members.
 */
using Microsoft.Xna.Framework;
using BririNix;
using BririNix.Classes;
using BririNix.Classes.World;
using BririNix.Managers.Input;

namespace BririNix.Classes.World
{
    public enum SpellColors
    {
        Silver = 0,
        Green = 1,
        Orange = 2,
        Violet = 3
    }
}
