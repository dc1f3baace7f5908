/*
 * Turn phases, numbered from 0: waiting for input, the player's attack, and the enemies' advance,
 * attack and spawn. It also covers tutorial, pause, power-up, stage end and game over.
 */
namespace BrataRen.Bounzy
{
    public enum GameStatus
    {
        WAITING_INPUT = 0,
        PLAYER_START_ATTACK = 1,
        PLAYER_ATTACKING,
        PLAYER_ATTACK_OVER,
        ENEMIES_ADVANCING,
        ENEMIES_ATTACKING,
        ENEMIES_MOVE_COMPLETE,
        ENEMIES_ATTACK_OVER,
        ENEMIES_SPAWNING,
        TUTORIAL,
        PAUSED,
        POWERUP,
        STAGE_ENDED,
        GAME_OVER
    }
}
