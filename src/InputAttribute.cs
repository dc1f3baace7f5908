/// <summary>
/// Pool attribute that assigns components to the "Input" pool.
/// </summary>
public class InputAttribute : Entitas.CodeGenerator.PoolAttribute {

    public InputAttribute() : base("Input") {
    }
}
