/*
 * One score-table entry; GameStatus ranks entries by Score, highest first.
 */
using System;

namespace BririNix.Classes.Storage
{
    //Игрок
    [Serializable]
    public class Player
    {
        public int Level { get; set; }
        public int Score { get; set; }
    }
}
