/*
 * Keeps an entity blueprint inside a Unity asset as BinaryFormatter bytes. Serialize turns an
 * entity or blueprint into blueprintData. Deserialize rebuilds the blueprint and copies its name
 * onto the asset, so the asset name and the stored blueprint name stay in step.
 */
#pragma warning disable SYSLIB0011 // BinaryFormatter is obsolete on .NET; this unused asset class keeps it
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Entitas.Serialization.Blueprints;
using UnityEngine;

namespace Entitas.Unity.Serialization.Blueprints
{
    [CreateAssetMenu(menuName = "Entitas/Blueprint", fileName = "Assets/New Blueprint.asset")]
    public class BinaryBlueprint : ScriptableObject {

        public byte[] blueprintData;

        readonly BinaryFormatter _serializer = new BinaryFormatter();

        public Blueprint Deserialize() {
            Blueprint blueprint;
            if (blueprintData == null || blueprintData.Length == 0)
            {
                // Missing or empty data yields a blank blueprint in no pool instead of a
                // deserialization error.
                blueprint = new Blueprint(string.Empty, "New Blueprint", new Entity(0, null, null));
            }
            else
            {
                using (var ms = new MemoryStream(blueprintData))
                {
                    blueprint = (Blueprint)_serializer.Deserialize(ms);
                }
            }

            name = blueprint.name;

            return blueprint;
        }

        public void Serialize(Entity entity) {
            // The blueprint takes the asset's own name and takes its pool name from the entity's
            // pool metadata.
            var blueprint = new Blueprint(entity.poolMetaData.poolName, name, entity);
            Serialize(blueprint);
        }

        public void Serialize(Blueprint blueprint) {
            using (var ms = new MemoryStream())
            {
                _serializer.Serialize(ms, blueprint);
                blueprintData = ms.ToArray();
            }
        }
    }
}
