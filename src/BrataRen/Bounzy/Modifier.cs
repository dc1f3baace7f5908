/*
 * A level threshold, an action name and a value; lists of these are sorted by fromLevel before
 * CalcUtils uses them.
 */
namespace BrataRen.Bounzy
{
	public struct Modifier
	{
        public int fromLevel;
        public string action;
        public float value;

        public override string ToString()
        {
            return "FromLevel: " + fromLevel + "; action: " + action + "; value: " + value;
        }
    }
}
