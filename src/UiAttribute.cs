/// <summary>
/// Pool attribute that assigns components to the "Ui" pool.
/// </summary>
public class UiAttribute : Entitas.CodeGenerator.PoolAttribute {

    public UiAttribute() : base("Ui") {
    }
}
