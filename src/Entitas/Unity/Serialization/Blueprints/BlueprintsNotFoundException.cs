/*
 * Exception whose message says the named blueprint does not exist, with a hint to check the
 * Blueprints ScriptableObject.
 */
namespace Entitas.Unity.Serialization.Blueprints
{
    public class BlueprintsNotFoundException : EntitasException
    {
        public BlueprintsNotFoundException(string blueprintName) :
            base("'" + blueprintName + "' does not exist!",
                "Did you update the Blueprints ScriptableObject?")
        {
        }
    }
}
