/*
 * Empty flag component whose entities start the meteor strike power-up.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Game]
    public class MeteorStrikePowerUpComponent : IComponent
    {
    }
}
