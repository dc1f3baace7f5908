/*
 * Flag marking an enemy about to attack, which EnemyWarningSystem reads.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class EnemyWarningComponent : IComponent {

    }
}
