/*
 * Entity component holding a single integer score value.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class ScoreComponent : IComponent
    {
        public int score;
    }
}
