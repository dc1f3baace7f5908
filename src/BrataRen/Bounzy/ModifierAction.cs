/*
 * The two modifier operations, multiply and add, as string keys.
 */
namespace BrataRen.Bounzy
{
    public static class ModifierAction 
    {
        public const string MULTIPLY    = "multiply";
        public const string ADD         = "add";
    }
}
