/*
 * Feature is a Systems subclass that is constructed with a name argument.
 */
namespace Entitas
{
    public class Feature : Systems
    {
        public Feature(string name)
        {
        }
    }
}
