/*
 * Tracks a best score as a long: NewScore submits a value, GetHighScore reads the best one, and
 * listeners receive long values.
 */
using System;

namespace BrataRen.Framework.Services.HiScore
{
    public interface IHighScore : IProvider
    {
        void NewScore(long score);

        long GetHighScore();

        void AddListener(Action<long> listener);

        void RemoveListener(Action<long> listener);
    }
}
