/*
 * Holds serializable health and speed stats, where each current value starts from its matching
 * base value.
 */
namespace EnumNames
{
    [System.Serializable]
    public class CharacterStats
    {
        public int Base_Health;
        public int Current_Max_Health;
        public int Current_Health;

        public float Base_Speed;
        public float Current_Speed;
        public float Current_Speed_Mod;

        /// <summary>
        /// Copies the base values into the current ones, and leaves Current_Speed_Mod as it is.
        /// </summary>
        public void Init()
        {
            Current_Max_Health = Base_Health;
            Current_Health = Base_Health;
            Current_Speed = Base_Speed;
        }
    }
}
