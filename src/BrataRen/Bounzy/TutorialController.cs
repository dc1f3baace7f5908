/*
 * Runs tutorials one at a time from the shared static TutorialContext. Adding a trigger calls back
 * into OnTriggerAdd, which starts the first pending tutorial whose conditions are all present and
 * completes any tutorial waiting on that trigger. A started tutorial is an IEnumerator that Update
 * steps by hand with MoveNext; it shows a TutorialPanel and yields until a panel event sets a
 * local finish flag. On finish it adds an "after_" trigger, then either completes at once or waits
 * in awaitingTutorials for its completeWhen trigger. Completion adds an "_completed" trigger,
 * saves, and raises OnComplete once nothing is active or pending, while a static list of distinct
 * ticket strings records steps for other code to query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class TutorialController
    {
        public delegate void TutorialHandler();

        public event TutorialHandler OnComplete;

        /// <summary>
        /// Static, so triggers outlive any one controller, and every instance subscribes to this
        /// same context.
        /// </summary>
        public static readonly TutorialContext context = new TutorialContext();

        /// <summary>
        /// Unfinished tutorials in input order; when several qualify at once,
        /// CheckAwaitingTutorials starts the earliest one.
        /// </summary>
        public readonly List<TutorialData> tutorials;

        static List<string> tickets;

        private TutorialData activeTutorial;

        public TutorialData ActiveTutorial { get { return activeTutorial; } }

        /// <summary>
        /// Tutorials that have closed their panel but wait for their completeWhen trigger, keyed by
        /// that trigger name.
        /// </summary>
        private readonly Dictionary<string, TutorialData> awaitingTutorials;

        private bool _isEnabled;

        public bool isRunning { get; private set; }

        /// <summary>
        /// True only while a button_click tutorial is on screen.
        /// </summary>
        public bool shouldDisableInput { get; private set; }

        public bool isEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                if (value == _isEnabled)
                {
                    return;
                }

                if (value)
                {
                    Enable();
                }
                else
                {
                    Disable();
                }
            }
        }

        public TutorialController(TutorialData[] tutorials)
        {
            // Going through the setter subscribes the handler before the loop below. Each trigger
            // that the loop adds then runs OnTriggerAdd, which can start a tutorial added to the
            // list earlier in this same loop.
            isEnabled = true;
            awaitingTutorials = new Dictionary<string, TutorialData>();
            this.tutorials = new List<TutorialData>();
            // Resets the static ticket list each time a controller is built.
            tickets = new List<string>();
            foreach (TutorialData tutorial in tutorials)
            {
                // A completed tutorial is dropped from the list, but both of its triggers are
                // restored so tutorials conditioned on it can still start.
                if (tutorial.isCompleted)
                {
                    context.AddTrigger(tutorial.id + "_completed");
                    context.AddTrigger("after_" + tutorial.id);

                }
                else
                {
                    this.tutorials.Add(tutorial);
                }
            }
        }

        public void Enable()
        {
            _isEnabled = true;
            context.OnTriggerAdd += OnTriggerAdd;
        }

        public void Disable()
        {
            _isEnabled = false;
            context.OnTriggerAdd -= OnTriggerAdd;
        }

        /// <summary>
        /// Each call either steps the running tutorial by one yield or tries to start a pending
        /// one. Once no tutorials are pending or waiting, the controller unsubscribes itself.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (!isEnabled)
            {
                return;
            }
                
            if (activeTutorial != null)
            {
                // The enumerator is stepped only here and at its start, so a tutorial advances
                // only as often as Update is called.
                activeTutorial.loop.MoveNext();
            }
            else if (tutorials.Count > 0)
            {
                CheckAwaitingTutorials();
            }
            else if (awaitingTutorials.Count == 0)
            {
                Disable();
            }
        }

        public void InitializeGameStartTutorials(GameData game)
        {
            GameStartControls(game);
        }

        public void InitializeMainMenuTutorials(GameData game)
        {
            MainMenuControls(game);
        }

        #region Main Loop
        /// <summary>
        /// Order matters: ticket hooks run first, then a new tutorial may start, then a tutorial
        /// waiting on exactly this trigger is completed. Triggers added inside these calls re-enter
        /// this method.
        /// </summary>
        private void OnTriggerAdd(string triggerName)
        {
            TutorialFinishControl(triggerName);
            if (activeTutorial == null)
            {
                CheckAwaitingTutorials();
            }
            if (awaitingTutorials.ContainsKey(triggerName))
            {
                TutorialData tutorial = awaitingTutorials[triggerName];
                // Removed from the dictionary before completion, because CompleteTutorial adds
                // another trigger that re-enters OnTriggerAdd.
                awaitingTutorials.Remove(triggerName);
                CompleteTutorial(tutorial);
                AfterTutorialCompleteActions(tutorial);
            }
        }

        /// <summary>
        /// Starts at most one tutorial. Its first MoveNext runs the setup up to the first yield, so
        /// the panel appears at once. Removing from the list inside the loop is harmless because
        /// the loop breaks straight after.
        /// </summary>
        private void CheckAwaitingTutorials()
        {
            for (int i = 0; i < tutorials.Count; i++)
            {
                TutorialData tutorial = tutorials[i];
                bool canStart = CanStart(tutorial);
                if (canStart)
                {
                    activeTutorial = tutorial;
                    activeTutorial.loop = TutorialLoop(activeTutorial);
                    activeTutorial.loop.MoveNext();
                    tutorials.Remove(tutorial);
                    break;
                }
            }
        }

        /// <summary>
        /// Every condition name must be in the context, so an empty conditions array starts as soon
        /// as it is checked. For example, conditions {"a","b"} with only "a" present returns false.
        /// </summary>
        private bool CanStart(TutorialData tutorial)
        {
            if (tutorial.isCompleted)
            {
                return false;
            }
            for (int i = 0; i < tutorial.conditions.Length; i++)
            {
                if (!context.HasTrigger(tutorial.conditions[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Works in two halves around the wait loop. The first MoveNext builds the panel, applies
        /// the layout, hides UI and wires the dismiss handler. Later steps yield null until a
        /// handler sets finishTutorial, and then cleanup and completion run.
        /// </summary>
        IEnumerator TutorialLoop(TutorialData tutorial)
        {
            //standard
            if (tutorial.pauseGame)
            {
                // The cleanup below sets time scale back to 1, not to whatever value it had
                // before.
                Time.timeScale = 0;
            }
            isRunning = true;
            GameServices.GetAdManager().HideBanner();

            MenuSystem.MenuManager manager = MonoBehaviour.FindObjectOfType<MenuSystem.MenuManager>();
            // The MenuManager canvas supplies the width W and height H used by every layout offset
            // below.
            RectTransform canvasRectTransform = manager.GetComponent<RectTransform>();
            TutorialPanel panel = TutorialPanel.Show();
            panel.SetText(I2.Loc.ScriptLocalization.Get("key_tutorial_" +tutorial.id));
            Debug.Log("=====>TutorialLoop:" + tutorial.id);
            Vector2 adjustedPanelPosition = tutorial.popupPosition;
            // Side-aligned popups measure x from a screen edge. With W = 1242 and x = 100, (1242 -
            // 900) / 2 = 171 gives -71 on the left and 71 on the right. y shifts by H - 1920, e.g.
            // +288 when H = 2208, and centered popups keep their stored position.
            if (tutorial.isAlignedToLeft)
            {
                adjustedPanelPosition.x = -((canvasRectTransform.rect.width - 900) / 2 - adjustedPanelPosition.x);
                adjustedPanelPosition.y += canvasRectTransform.rect.height - 1920;
            }
            else if (tutorial.isAlignedToRight)
            {
                adjustedPanelPosition.x = (canvasRectTransform.rect.width - 900) / 2 - adjustedPanelPosition.x;
                adjustedPanelPosition.y += canvasRectTransform.rect.height - 1920;
            }
            panel.SetPopupPosition(adjustedPanelPosition);
            if (tutorial.id == "AimShootTut")
            {
                panel.SetAimShootPopUpActive(true);
            }
            else
            {
                panel.SetAimShootPopUpActive(false);
            }
            if (tutorial.id == "SpellSystemIntroduction")
            {
                UiUtils.DisablePowerUpButtons();
            }
            if (tutorial.id == "MeteorStrikeIntroduction")
            {
                UiUtils.EnablePowerUpButtons();
            }
            // Highlights are shifted into the panel's pixel space: by the full W - 1080 when
            // right-aligned, by half of it when centered (W = 1242 moves x by 162 or 81), and not
            // at all when left-aligned. Animation positions follow the same rule.
            if (tutorial.showHighlight)
            {
                foreach (Rect highlightRect in tutorial.highlightRects)
                {
                    Rect adjustedHighlightRect = highlightRect;
                    if (tutorial.isAlignedToLeft)
                    {
                    }
                    else if (tutorial.isAlignedToRight)
                    {
                        adjustedHighlightRect.x += canvasRectTransform.rect.width - 1080;
                        adjustedHighlightRect.y += canvasRectTransform.rect.height - 1920;
                    }
                    else
                    {
                        adjustedHighlightRect.x += (canvasRectTransform.rect.width - 1080) / 2;
                        adjustedHighlightRect.y += (canvasRectTransform.rect.height - 1920) / 2;
                    }
                    panel.SetHighlight(adjustedHighlightRect);
                }
            }
            panel.SetAnimationActive(tutorial.showAnimation);
            if (tutorial.showAnimation)
            {
                Vector2 position = tutorial.animationPosition;
                if (tutorial.isAlignedToLeft)
                {
                }
                else if (tutorial.isAlignedToRight)
                {
                    position.x += canvasRectTransform.rect.width - 1080;
                    position.y += canvasRectTransform.rect.height - 1920;
                }
                else
                {
                    position.x += (canvasRectTransform.rect.width - 1080) / 2;
                    position.y += (canvasRectTransform.rect.height - 1920) / 2;
                }
                panel.SetAnimationPosition(position);
            }
            panel.SetArrowActive(tutorial.hasArrow);
            if (tutorial.hasArrow)
            {
                // For side alignment, arrow x is measured from half the canvas width: W = 1242 and
                // x = 50 give -571 on the left and 571 on the right.
                Vector2 position = tutorial.arrowPosition;
                if (tutorial.isAlignedToLeft)
                {
                    position.x = -(canvasRectTransform.rect.width / 2 - position.x);
                    position.y += canvasRectTransform.rect.height - 1920;
                }
                else if (tutorial.isAlignedToRight)
                {
                    position.x = canvasRectTransform.rect.width / 2 - position.x;
                    position.y += canvasRectTransform.rect.height - 1920;
                }
                panel.SetArrowPosition(position, tutorial.arrowRotation);
            }
            // Named objects are looked up with GameObject.Find, which only returns active objects.
            // They are deactivated now and reactivated once the tutorial ends.
            GameObject[] hiddenUIs = new GameObject[] { };
            if (tutorial.hideUI != null)
            {
                hiddenUIs = new GameObject[tutorial.hideUI.Length];
                for (int i = 0; i < hiddenUIs.Length; i ++)
                {
                    hiddenUIs[i] = GameObject.Find(tutorial.hideUI[i]);
                    hiddenUIs[i].SetActive(false);
                }
            }
            bool finishTutorial = false;

            // tap_anywhere ends on a press outside the holes or on a Button inside one.
            // tap_highlight needs a Button under a hole, finger_down needs any press inside a
            // hole, and button_click needs the panel's own button, which also sets
            // shouldDisableInput.
            if (tutorial.dismissWhen.Equals("tap_anywhere"))
            {
                panel.OnClickOther += delegate () { finishTutorial = true; };
                panel.OnClickHighlight += delegate () {finishTutorial = true; };
            }
            else if (tutorial.dismissWhen.Equals("tap_highlight"))
            {
                panel.OnClickHighlight += delegate () { finishTutorial = true; };
            }
            else if (tutorial.dismissWhen.Equals("finger_down"))
            {
                panel.OnFingerDown += delegate () { finishTutorial = true; };
            }
            else if (tutorial.dismissWhen.Equals("button_click"))
            {
                shouldDisableInput = true;
                panel.SetButtonText(I2.Loc.ScriptLocalization.Get("key_tutorial_"+tutorial.buttonText+"button"));
                // A width of zero or less keeps the prefab layout. Otherwise x is offset by half
                // of (W - button width): with W = 1242, width 300 and x = 50, left gives -421 and
                // right gives 421.
                if (tutorial.buttonRect.size.x > 0)
                {
                    Rect adjustedButtonRect = tutorial.buttonRect;
                    if (tutorial.isAlignedToLeft)
                    {
                        adjustedButtonRect.x = (adjustedButtonRect.width - canvasRectTransform.rect.width) / 2 + adjustedButtonRect.x;
                        adjustedButtonRect.y += (canvasRectTransform.rect.height - 1920);
                    }
                    else if (tutorial.isAlignedToRight)
                    {
                        adjustedButtonRect.x = (canvasRectTransform.rect.width - adjustedButtonRect.width) / 2 - adjustedButtonRect.x;
                        adjustedButtonRect.y += (canvasRectTransform.rect.height - 1920);
                    }
                    panel.SetButtonSizeAndPosition(adjustedButtonRect);
                }
                panel.SetButtonState(true);
                panel.OnButtonClick += delegate () { finishTutorial = true; };
            }

            //Custom stuffs
            if (tutorial.id.Equals("ChestIntroduction4"))
            {
                // Re-activates the panel object two seconds after this step.
                LeanTween.delayedCall(2, () => {
                    if (tutorial.id.Equals("ChestIntroduction4"))
                    {
                        panel.gameObject.SetActive(true);
                    }
                });
            }
            else if(tutorial.id.Equals("UpgradeWall"))
            {
                if(Main.GetInstance().menuManager.activeMenu.type != MenuSystem.MenuType.Wall)
                {
                    Main.GetInstance().menuManager.PopToRoot();
                    Main.GetInstance().menuManager.PresentMenu(MenuSystem.MenuType.Wall);
                }
                AddTicket("wall");
            }
                else if (tutorial.id.Equals("BacklineUpgrade3"))
                {
                    AddTicket("second_unit_upgrade");
                }
                else if (tutorial.id.Equals("FrontlineUpgrade"))
                {
                    AddTicket("first_unit_upgrade");
                }
            while (!finishTutorial)
            {
                yield return null;
            }

            // activeTutorial is cleared before the after_ trigger is added, so that trigger's
            // OnTriggerAdd can start the next tutorial immediately. The next panel is therefore
            // built before this one is destroyed.
            isRunning = false;
            if (Main.GetInstance().menuManager.activeMenu.type == MenuSystem.MenuType.InGame)
            {
                GameServices.GetAdManager().ShowBanner();
            }
            activeTutorial = null;
            shouldDisableInput = false;
            if (tutorial.pauseGame)
            {
                Time.timeScale = 1;
            }
            for (int i = 0; i < hiddenUIs.Length; i++)
            {
                hiddenUIs[i].SetActive(true);
            }
            // A null completeWhen completes the tutorial now; any other value parks it until that
            // trigger arrives. Dictionary.Add throws if another waiting tutorial already uses the
            // same key.
            bool shouldComplete = (tutorial.completeWhen == null);
            context.AddTrigger("after_" + tutorial.id);
            if (shouldComplete == false)
            {
                awaitingTutorials.Add(tutorial.completeWhen, tutorial);
            }
            else
            {
                CompleteTutorial(tutorial);
                AfterTutorialCompleteActions(tutorial);
            }
            panel.Destroy();
            AnalyticsUtils.SendTutorialEvent(tutorial.step, tutorial.id);
        }

        /// <summary>
        /// Adding the _completed trigger re-enters OnTriggerAdd and may start another tutorial,
        /// which the check below then sees as active. OnComplete fires only when nothing is running
        /// or pending, even if tutorials still sit in awaitingTutorials.
        /// </summary>
        private void CompleteTutorial(TutorialData tutorial)
        {
            tutorial.isCompleted = true;
            context.AddTrigger(tutorial.id + "_completed");
            PlayerUtils.Save();
            if (activeTutorial != null || tutorials.Count > 0)
            {
                return;
            }
            if (OnComplete != null)
            {
                OnComplete();
            }
        }

        private static void AfterTutorialCompleteActions(TutorialData tutorial)
        {
            if (tutorial.id.Equals("CloseWall"))
            {
                GameServices.GetNotifications().RegisterNotificationService();
            }
        }

        /// <summary>
        /// Only the after_ trigger of UnlockedChestIntroduction adds a ticket here.
        /// </summary>
        private static void TutorialFinishControl(string triggerName)
        {
            if (triggerName.Equals("after_UnlockedChestIntroduction"))
            {
                AddTicket("chest_unlock");        
            }
        }
        #endregion

        #region Pre Governers

        /// <summary>
        /// At game start, triggers are added from the stage level and the magic well tier; tier 4,
        /// for example, adds the drill and poison triggers. chest_gained and stage_failed are
        /// removed every time so they must be raised again, and meteor and lightning tickets are
        /// added only on their unlock stage while the matching tutorial is unfinished.
        /// </summary>
        private static void GameStartControls(GameData game)
        {
            if (game.world.stage.level == 1)
            {
                context.AddTrigger("first_stage_started");
            }

            if (game.world.stage.level == PowerUpFactory.Instance.GetPowerUpUnlockStage(0))
            {
                foreach (TutorialData tut in game.player.tutorials)
                {
                    if (tut.id.Equals("MeteorStrikeIntroduction2") && !tut.isCompleted)
                    {
                        AddTicket("meteor");
                    }
                }
            }

            if (game.world.stage.level == PowerUpFactory.Instance.GetPowerUpUnlockStage(1))
            {
                foreach (TutorialData tut in game.player.tutorials)
                {
                    if (tut.id.Equals("LightningStrikeIntroduction2") && !tut.isCompleted)
                    {
                        AddTicket("lightning");
                    }
                }
            }

            if (game.player.commander.magicWell.currentTier >= 1)
            {
                context.AddTrigger("drill_tutorial_started");
            }

            if (game.player.commander.magicWell.currentTier >= 3)
            {
                context.AddTrigger("poison_tutorial_started");
            }

            if (game.player.commander.magicWell.currentTier >= 5)
            {
                context.AddTrigger("blaster_tutorial_started");
            }

            if (game.world.stage.level == 2)
            {
                context.RemoveTrigger("first_stage_completed");
            }
            context.RemoveTrigger("chest_gained");
            context.RemoveTrigger("stage_failed");
        }

        private static void MainMenuControls(GameData game)
        {
            // Only stage levels 2 and 3 add a trigger.
            if (game.player.stageLevel == 2)
            {
                context.AddTrigger("first_stage_completed");
            }
            else if (game.player.stageLevel == 3)
            {
                context.AddTrigger("second_stage_completed");
            }
        }
        #endregion

        #region Tickets
        /// <summary>
        /// All three ticket methods create the static list lazily. Adding a duplicate is ignored,
        /// and removing a missing entry does nothing.
        /// </summary>
        public static void AddTicket(string ticket)
        {
            if (tickets == null)
            {
                tickets = new List<string>();
            }
            if (tickets.IndexOf(ticket) == -1)
            {
                tickets.Add(ticket);
            }
        }

        public static void RemoveTicket(string ticket)
        {
            if (tickets == null)
            {
                tickets = new List<string>();
            }
            if (tickets.IndexOf(ticket) != -1)
            {
                tickets.Remove(ticket);
            }
        }

        public static bool HasTicket(string ticket)
        {
            if (tickets == null)
            {
                tickets = new List<string>();
            }
            return (tickets.IndexOf(ticket) != -1);
        }
        #endregion
    }
}
