/*
 * One grid cell of a stage: its row, column, enemy type code and health.
 */
namespace BrataRen.Bounzy
{
    public class WaveSlotData
    {
        public int row;
        public int column;

        public int type;
        public int health;
    }
}
