/*
 * Attribute that marks components for the pool named "Common" by passing that name to
 * PoolAttribute.
 */
using Entitas.CodeGenerator;

public class CommonAttribute : PoolAttribute {

    public CommonAttribute() : base("Common") {
    }
}
