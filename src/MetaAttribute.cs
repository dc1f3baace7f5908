/// <summary>
/// Pool attribute that assigns components to the "Meta" pool.
/// </summary>
public class MetaAttribute : Entitas.CodeGenerator.PoolAttribute {

    public MetaAttribute() : base("Meta") {
    }
}
