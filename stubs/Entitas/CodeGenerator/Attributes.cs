// Part of the Entitas library's replacement, written from the game's callers: the Entitas.CodeGenerator attributes that mark components for the (absent) code generator.
using System;

namespace Entitas.CodeGenerator {

    public class PoolAttribute : Attribute {
        public readonly string poolName;

        public PoolAttribute(string poolName) {
            this.poolName = poolName;
        }
    }

    public class SingleEntityAttribute : Attribute {
    }

    public class CustomPrefixAttribute : Attribute {
        public readonly string prefix;

        public CustomPrefixAttribute(string prefix) {
            this.prefix = prefix;
        }
    }
}
