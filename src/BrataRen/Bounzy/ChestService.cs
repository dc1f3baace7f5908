/*
 * Runs a single timed chest unlock and keeps its state in the database under "cheststate" so the
 * countdown survives restarts. CheckChestState is the entry point. It picks a status from the
 * chest count and the saved state, then either marks the chest ready or hands a ChestState to
 * ChestServiceState. ChestServiceState persists that state, pushes time and cost to the UI, and
 * starts a coroutine. The coroutine lowers remainingTime in whole seconds and refreshes the UI
 * until the state expires. Only one timer coroutine is kept, and every restart kills the previous
 * one first.
 */
using BrataRen.Framework.SceneAttach;
using BrataRen.Framework.Services;
using System;
using System.Collections;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class ChestService : IProvider
    {
        private Coroutine _timeCoroutine;
        private Action _showCallback;
        private const string CHEST_STATE_KEY = "cheststate";
        private ChestStatus status;
        /// <summary>
        /// Cost to unlock at once, scaled by the fraction of time left. For example, with a
        /// duration of 3600, a cost of 10 and 1800 seconds left, it is ceil(0.5 × 10) = 5.
        /// </summary>
        private int chestUnlockCost;
        public ChestState chestState;


        public ChestService() {
            
        }
        public int ChestUnlockCost
        {
            get { return chestUnlockCost; }
        }

        private void ChestServiceState(ChestState state)
        {
            chestState = state;
            // Persisted with the remaining time at this moment. Later ticks change only the
            // in-memory copy.
            PersistChestState(chestState);
            UiUtils.UpdateTimeContainerContext(true);
            UiUtils.UpdateRemainingTimeContext((int)chestState.remainingTime);
            chestUnlockCost = Mathf.CeilToInt((this.chestState.remainingTime / Constants.CHEST_DURATION) * Constants.CHEST_COST);
            UiUtils.UpdateChestUnlockCostContext(chestUnlockCost);

            if (!status.Equals(ChestStatus.UNLOCKING)) {
                status = ChestStatus.UNLOCKING;
            }

            // Kills any running timer first, so two loops never decrement the same state.
            KillCoroutine();
            StartTimeTracking();
        }

        private void ExpireActiveDailyChallenge()
        {
            UnlockChest();
            KillCoroutine();
            chestState = null;
        }

        public void UnlockChest() {
            status = ChestStatus.READY_TO_UNLOCK;
            UiUtils.UpdateReadyToOpenContainerContext(true);
        }

        public void OpenChest() {
            status = ChestStatus.UNLOCKED;
            // Removing the saved state means the next CheckChestState starts a fresh full-length
            // timer if chests remain.
            DeletePersistChestState();
            UiUtils.UpdateChestCountContext();
            KillCoroutine();
        }

        private void NoConnection() {
            Debug.Log("Chest Status: " + status + " No Internet Connection");
        }

        private void StartTimeTracking() {
            var interval = 1;
            // Each tick either expires the chest or refreshes the time and cost. If the state has
            // been cleared, the tick kills its own coroutine.
            _timeCoroutine = SceneAttachment.AttachCoroutine(UnscaledUpdateLoop(() => {
                if (chestState != null){
                    if (chestState.isExpired) {
                        ExpireActiveDailyChallenge();
                    } else {
                        UiUtils.UpdateRemainingTimeContext((int)chestState.remainingTime);
                        chestUnlockCost = Mathf.CeilToInt((this.chestState.remainingTime / Constants.CHEST_DURATION) * Constants.CHEST_COST);
                        UiUtils.UpdateChestUnlockCostContext(chestUnlockCost);
                    }
                } else {
                    KillCoroutine();
                }
            }, interval));
        }

        /// <summary>
        /// Counts unscaled time, so pausing or slowing the game does not pause the chest. It
        /// subtracts only whole seconds and keeps the fraction.
        /// </summary>
        private IEnumerator UnscaledUpdateLoop(Action update, int everySecond)
        {
            float timeElapsed = 0f;

            while (true)
            {
                // The comparison is strict. With everySecond 1, elapsed time of 1.02 fires the
                // tick: remainingTime drops by 1 and 0.02 carries over. Exactly 1.0 waits another
                // frame.
                if (timeElapsed > everySecond)
                {
                    chestState.remainingTime -= Mathf.FloorToInt(timeElapsed);
                    timeElapsed -= Mathf.FloorToInt(timeElapsed);
                    update();
                }

                timeElapsed += Time.unscaledDeltaTime;
                yield return null;
            }
        }

        private void PersistChestState(ChestState chest)
        {
            var chestJson = Json.Serialize(chest);
            GameServices.GetDB().SetString(CHEST_STATE_KEY, chestJson);
        }

        private ChestState LoadChestState()
        {
            // A missing key means no chest timer has been started yet, so the caller must build a
            // new one.
            if (!GameServices.GetDB().HasKey(CHEST_STATE_KEY)) {
                return null;
            }

            var chestJson = GameServices.GetDB().GetString(CHEST_STATE_KEY);
            return Json.Deserialize<ChestState>(chestJson);
        }

        private void DeletePersistChestState()
        {
            GameServices.GetDB().Remove(CHEST_STATE_KEY);
        }

        public void CheckChestState() {
            // This is the starting status. Each branch below overwrites it.
            status = ChestStatus.NO_CONNECTION;
            int chestCount = PlayerUtils.GetChestCount();

            if (chestCount == 0){
                status = ChestStatus.NO_CHEST_TO_UNLOCK;
                UiUtils.UpdateNoChestContainerContext(true);
                return;
            }

            chestState = LoadChestState();
            // There is no saved timer while chests exist, so a full-length countdown starts now in
            // UTC.
            if (chestState == null){
                status = ChestStatus.UNLOCKING;
                ChestServiceState(new ChestState(DateTime.UtcNow, new TimeSpan(0, 0, Constants.CHEST_DURATION)));
                return;
            }
            // Remaining time is worked out again from the activation time and the current UTC
            // clock, so time spent with the game closed also counts.
            var remainingDuration = (chestState.activationTime.Add(new TimeSpan(0, 0, Constants.CHEST_DURATION)) - DateTime.UtcNow).TotalSeconds;

            if (remainingDuration <= 0){
                UnlockChest();
                return;
            }
            // The seconds are truncated, so 59.7 seconds left becomes 59.
            ChestServiceState(new ChestState(chestState.activationTime, new TimeSpan(0, 0, (int)remainingDuration)));

            if (status.Equals(ChestStatus.NO_CONNECTION)) {
                NoConnection();
            }
        }

        public void KillCoroutine() {
            // The handle is nulled so a repeat call does nothing.
            if (_timeCoroutine != null) {
                SceneAttachment.KillCoroutine(_timeCoroutine);
                _timeCoroutine = null;
            }
        }

        public ChestStatus GetChestStatus() {
            return status;
        }

        public void Awake() {

        }

        public void Destroy() {

        }

        public void Start() {

        }
    }
}

public class ChestState {
    /// <summary>
    /// Public fields, so Json.Serialize stores both of them.
    /// </summary>
    public System.DateTime activationTime;
    public float remainingTime;

    public ChestState(System.DateTime activationTime, System.TimeSpan duration){
        this.activationTime = activationTime;
        remainingTime = (float)duration.TotalSeconds;
    }

    public float GetRemainingTime() {
        return remainingTime;
    }

    public void SetRemainingTime(float time) {
        remainingTime = time;
    }

    public bool isExpired {
        // Also true for negative values, which can occur when a tick subtracts more than one whole
        // second.
        get { return remainingTime <= 0; }
    }
}
