/*
 * Attribute that marks components for the pool named "Game" by passing that name to PoolAttribute.
 */
using Entitas.CodeGenerator;

public class GameAttribute : PoolAttribute {

    public GameAttribute() : base("Game") {
    }
}
