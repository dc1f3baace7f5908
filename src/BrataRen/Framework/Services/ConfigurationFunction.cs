/*
 * Parameterless delegate that returns a bool result for a configuration step.
 */
namespace BrataRen.Framework.Services
{
    public delegate bool ConfigurationFunction();
}
