/*
 * Spell state whose equality and hash use only id, so values sharing an id collide as set or
 * dictionary keys.
 */
namespace BrataRen.Bounzy
{
	public struct SpellData
	{
        public string id;
        public bool isUnlock;
        public int cost;
        public int powerLevel;
        public float costMultiplier;

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            SpellData u = (SpellData)obj;
           

            return this.id.Equals(u.id);
        }
    }
}
