// Part of the Entitas library's replacement, written from the game's callers: Entitas.Serialization.Blueprints (a saved copy of an entity's components).
using System;
using System.Reflection;

namespace Entitas.Serialization.Blueprints {

    [Serializable]
    public class Blueprint {
        public string poolIdentifier;
        public string name;
        public ComponentBlueprint[] components;

        public Blueprint(string poolIdentifier, string name, Entity entity) {
            this.poolIdentifier = poolIdentifier;
            this.name = name;
            var indices = entity.GetComponentIndices();
            components = new ComponentBlueprint[indices.Length];
            for (int i = 0; i < indices.Length; i++) {
                components[i] = new ComponentBlueprint(indices[i], entity.GetComponent(indices[i]));
            }
        }
    }

    /// <summary>The component's type and public field values, copied into a new instance on demand.</summary>
    [Serializable]
    public class ComponentBlueprint {
        public int index;
        public string fullTypeName;
        public string[] fieldNames;
        public object[] fieldValues;

        public ComponentBlueprint(int index, IComponent component) {
            this.index = index;
            var type = component.GetType();
            fullTypeName = type.AssemblyQualifiedName;
            // Only public instance fields are copied, while Entitas's ComponentBlueprint also
            // keeps public read-write properties, so their values are lost in this stub.
            var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            fieldNames = new string[fields.Length];
            fieldValues = new object[fields.Length];
            for (int i = 0; i < fields.Length; i++) {
                fieldNames[i] = fields[i].Name;
                fieldValues[i] = fields[i].GetValue(component);
            }
        }

        public IComponent CreateComponent(Entity entity) {
            // An unknown type name gives null here, whereas Entitas throws a
            // ComponentBlueprintException.
            var type = Type.GetType(fullTypeName);
            var component = entity.CreateComponent(index, type);
            for (int i = 0; i < fieldNames.Length; i++) {
                type.GetField(fieldNames[i]).SetValue(component, fieldValues[i]);
            }
            return component;
        }
    }
}
