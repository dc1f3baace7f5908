/*
 * Describes a map region's visuals and the stage from which it may appear. Initialize reads that
 * stage from the game database. When no value is stored, the stage is computed once and saved: it
 * is 0, or the player's current stage when regionUnlockOption says so. A region first seen
 * mid-game therefore joins region pools only from that stage on.
 */
using BrataRen.Framework.Services;
using System;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Serializable]
    public class RegionData
    {
        private int unlocksAtStage;

        public string id;
        public string boss;

        public Sprite background;
        public Sprite backgroundPatch;
        public Color[] standardEnemyColors;
        public RegionUnlockOption regionUnlockOption;

        private string dbKey { get { return "regionunlockat_" + id; } }

        public void Initialize()
        {
            ReadUnlockStage();
        }

        public bool IsUnlockedForStage(int stage)
        {
            return stage >= unlocksAtStage;
        }

        public void SetUnlockStage()
        {
            unlocksAtStage = 0;

            if (regionUnlockOption == RegionUnlockOption.unlocksAtPlayerStage)
            {
                unlocksAtStage = PlayerUtils.GetCurrentStage();
            }

            GameServices.GetDB().SetInt(dbKey, unlocksAtStage, false);
        }

        public void ReadUnlockStage()
        {
            if (GameServices.GetDB().HasKey(dbKey))
            {
                unlocksAtStage = GameServices.GetDB().GetInt(dbKey, 0);
            }
            else
            {
                SetUnlockStage();
            }
        }
    }
}
