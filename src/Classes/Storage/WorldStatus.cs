/*
 * Snapshot of world progress saved inside GameStatus: the current level and score, then for each
 * of four colours an animal percentage and active flag and a spell count and active flag.
 */
using System;

namespace BririNix.Classes.Storage
{
    [Serializable]
    public class WorldStatus
    {
        #region LevelProperties
        /// <summary>
        /// Property names, lowercase spelling included, become the XML element names, so renaming
        /// one stops older saves from filling it.
        /// </summary>
        public int level { get; set; }
        public int scores { get; set; }
        #endregion

        #region AnimalProperties
        public float silverAnimalPercent { get; set; }
        public float greenAnimalPercent { get; set; }
        public float orangeAnimalPercent { get; set; }
        public float violetAnimalPercent { get; set; }
        public bool silverAnimalisActive { get; set; }
        public bool greenAnimalisActive { get; set; }
        public bool orangeAnimalisActive { get; set; }
        public bool violetAnimalisActive { get; set; }
        #endregion

        #region SpellProperties
        public int silverSpellCount { get; set; }
        public int greenSpellCount { get; set; }
        public int orangeSpellCount { get; set; }
        public int violetSpellCount { get; set; }
        public bool silverSpellisActive { get; set; }
        public bool greenSpellisActive { get; set; }
        public bool orangeSpellisActive { get; set; }
        public bool violetSpellisActive { get; set; }
        #endregion

    }
}
