using System;
using System.Collections.Generic;
using MelriLor.Core;
using MelriLor.PCubed;
using MelriLor.Social;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : TestScene
    {
        public MenuTests()
        {
            GameServer.Reset();
            TVDetector.IsTV = false;
            EventSystem.current = Make<EventSystem>();
        }

        public override void Dispose()
        {
            GameServer.Reset();
            base.Dispose();
        }

        /// <summary>A component on an inactive object, so its fields are set before OnEnable, as a scene loads them.</summary>
        static T Inactive<T>() where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        static T Child<T>(Component parent) where T : Component
        {
            return Make<T>(null, parent.transform);
        }

        static Text Label(Component parent)
        {
            return Child<Text>(parent);
        }

        static GameObject Selected
        {
            get { return EventSystem.current.currentSelectedGameObject; }
        }

        static void NufState(NUFManager.NUFState state)
        {
            PlayerPrefs.SetInt("NUF.State", (int)state);
        }

        static bool Played(string sfx)
        {
            return Get<System.Collections.IDictionary>(AudioManager.Instance, "m_managed").Contains(sfx);
        }

        /// <summary>The game scene as the host builds it, run into the garage.</summary>
        static Game Scene()
        {
            NufState(NUFManager.NUFState.Completed);
            Game game = GameScene.Build();
            Frames(12);
            return game;
        }

        [Fact]
        public void ScreenSelectsQueuedOnceThenPreviousThenFirstActiveDefaultAndReselects()
        {
            UIScreen screen = Inactive<UIScreen>();
            Button hidden = Child<Button>(screen);
            hidden.gameObject.SetActive(false);
            Text plain = Label(screen);
            Button first = Child<Button>(screen);
            Set(screen, "m_defaultSelected", new List<GameObject> { hidden.gameObject, plain.gameObject, first.gameObject });
            screen.gameObject.SetActive(true);
            Assert.Same(first.gameObject, Selected);
            EventSystem.current.SetSelectedGameObject(null);
            Frames(10);
            Assert.Null(Selected);
            Button previous = Child<Button>(screen);
            screen.PreviousSelection = previous.gameObject;
            Assert.Same(previous.gameObject, screen.GetDefaultSelected());
            Toggle queued = Child<Toggle>(screen);
            screen.QueueNextDefaultObject(queued.gameObject);
            screen.QueueNextDefaultObject(plain.gameObject);
            Assert.Same(queued.gameObject, screen.GetDefaultSelected());
            Assert.Same(previous.gameObject, screen.GetDefaultSelected());
            previous.gameObject.SetActive(false);
            Assert.Same(first.gameObject, screen.GetDefaultSelected());
            IOSControllerManager.Instance.ControllersEnabled = true;
            screen.SetSelected(first.gameObject);
            EventSystem.current.SetSelectedGameObject(null);
            Frames(7);
            Assert.Null(Selected);
            Frames(1);
            Assert.Same(first.gameObject, Selected);
        }

        [Fact]
        public void IntroTapEntersGarageOnce()
        {
            Game game = Scene();
            game.SetState(Game.GameState.Intro);
            UIController.Instance.Transitioner.CurrentScreen = null;
            IntroScreen intro = Make<IntroScreen>();
            intro._OnButtonClick_TransitionToGarage();
            Assert.Equal(Game.GameState.Hangar, game.State);
            Assert.Same(UIController.Instance.GarageScreen, UIController.Instance.Transitioner.CurrentScreen);
            Assert.True(UIController.Instance.Animator.GetBool("SkipSplash"));
            Assert.True(Played(FRAudioLibrary.Instance.StartButtonPress));
            game.SetState(Game.GameState.Intro);
            intro._OnButtonClick_TransitionToGarage();
            Assert.Equal(Game.GameState.Intro, game.State);
            NufState(NUFManager.NUFState.FirstRun);
            IntroScreen skip = Make<IntroScreen>();
            skip._OnButtonClick_TransitionToGarage();
            Assert.Equal(Game.GameState.Intro, game.State);
            HangarController.Instance.Animator.Play("HangarIntroIdle");
            skip._OnButtonClick_TransitionToGarage();
            Assert.Equal(Game.GameState.InitialisingRun, game.State);
        }

        [Fact]
        public void IntroWithConflictOpensPopupOrNameEntryEarlyInNewUserFlow()
        {
            GameServer.ServerSave = new ConflictedCloudSave { Level = 40 };
            Scene();
            Assert.True(CloudSaveManager.Instance.HasConflict);
            Make<IntroScreen>()._OnButtonClick_TransitionToGarage();
            Assert.IsType<UICloudConflictPopup>(PopupManager.Instance.TopPopUp);
            PopupManager.Instance.ClosePopup(null);
            Make<UISplashScreen>()._OnButtonClick_TransitionToGarage();
            Assert.IsType<UICloudConflictPopup>(PopupManager.Instance.TopPopUp);
            NufState(NUFManager.NUFState.MissingWeaponEntry);
            UIController.Instance.Animator.SetBool("SkipSplash", false);
            Make<IntroScreen>()._OnButtonClick_TransitionToGarage();
            Assert.Equal(NUFManager.NUFState.NameEntry, NUFManager.Instance.State);
        }

        static GameServer.Board Board(int endHours, params object[] aliasScores)
        {
            GameServer.Board board = new GameServer.Board { Id = "week", EndTime = DateTime.UtcNow.AddHours(endHours) };
            for (int i = 0; i < aliasScores.Length; i += 2)
            {
                board.Scores[(string)aliasScores[i]] = (int)aliasScores[i + 1];
            }
            board.Tiers.Add(new RewardTier(1, 1, 1, new List<GameReward>()));
            board.Tiers.Add(new RewardTier(2, 2, 10, new List<GameReward>()));
            return board;
        }

        [Fact]
        public void GarageLeaderboardStatesFollowPriority()
        {
            Scene();
            Profile.PlayerProfile.FenbeLio.Alias = "me";
            GarageScreen garage = UIController.Instance.GarageScreen;
            UILeaderBoardEntry entry = garage.PlayerEntry.GetComponent<UILeaderBoardEntry>();
            Assert.False(garage.TierInfo.gameObject.activeSelf);
            GameServer.Leaderboard = Board(48, "other", 10);
            Game.Instance.SetState(Game.GameState.Hangar);
            Frames(2);
            Assert.False(entry.NameLabel.gameObject.activeSelf);
            Assert.True(garage.TierInfo.gameObject.activeSelf);
            GameServer.Leaderboard.Scores["me"] = 5;
            Game.Instance.SetState(Game.GameState.Hangar);
            Frames(2);
            Assert.True(entry.NameLabel.gameObject.activeSelf);
            Assert.Equal("me", entry.NameLabel.text);
            Assert.Equal(2, LeaderboardManager.Instance.PlayersRank);
            GameServer.Latency = 30f;
            Game.Instance.SetState(Game.GameState.Hangar);
            Assert.True(garage.LoadingWheel.activeSelf);
            Assert.False(garage.NextTierInfo.activeSelf);
            Frames(301);
            Assert.False(garage.LoadingWheel.activeSelf);
            Assert.True(garage.NextTierInfo.activeSelf);
            Assert.Equal(UILocalise.GetLocalizedString("ID_LB_REFRESH_FAILED"), garage.NextTierInfo.GetComponentInChildren<Text>().text);
            GameServer.SignedIn = false;
            garage.UpdateLeaderboardInfoUI();
            Assert.False(garage.TierInfo.gameObject.activeSelf);
            Assert.False(garage.LoadingWheel.activeSelf);
        }

        [Fact]
        public void GarageExpiredBoardOpensItsPopupOnceAndBlocksLeaderboard()
        {
            GameServer.Leaderboard = Board(-1);
            Scene();
            GarageScreen garage = UIController.Instance.GarageScreen;
            Assert.IsType<UILeaderboardExpiredPopup>(PopupManager.Instance.TopPopUp);
            Assert.False(LeaderboardManager.Instance.ShouldShowLeaderboardExpiredPopup);
            Assert.False(garage.TierInfo.gameObject.activeSelf);
            PopupManager.Instance.ClosePopup(null);
            garage._TransitionToLeaderboard();
            Assert.IsType<UILeaderboardExpiredPopup>(PopupManager.Instance.TopPopUp);
            Assert.NotSame(UIController.Instance.LeaderBoardScreen, UIController.Instance.Transitioner.CurrentScreen);
        }

        [Fact]
        public void GarageReplayToggleSyncClickSoundAndTransitions()
        {
            GameServer.Leaderboard = Board(48);
            Scene();
            GarageScreen garage = UIController.Instance.GarageScreen;
            ScreenRecorder.Instance.Supported = true;
            Toggle toggle = Make<Toggle>();
            toggle.isOn = true;
            garage.ReplayKitButton = toggle.gameObject;
            garage._OnToggle_ToggleReplayRecordingEnabled(true);
            Assert.IsType<ReplayKitUpsellPopup>(PopupManager.Instance.TopPopUp);
            Assert.False(toggle.isOn);
            Profile.PlayerProfile.GameSettings.ReplayKitUpsellAccepted = true;
            garage._OnToggle_ToggleReplayRecordingEnabled(true);
            Assert.True(ScreenRecorder.Instance.ReplayKitEnabled());
            Profile.PlayerProfile.GameStatistics.GameCount++;
            garage.OnTransitionInFinished();
            Assert.Equal(1, GameServer.CloudSave.GameCount);
            garage.TierInfo.onClick.Invoke();
            Assert.True(Played(UIScreen.ButtonSFX));
            garage._TransitionToSettings();
            Assert.True(InputShield.Instance.IsEnabled);
            Frames(60);
            Assert.Same(UIController.Instance.SettingsScreen, UIController.Instance.Transitioner.CurrentScreen);
            UIController.Instance.SettingsScreen._OnButtonClick_TransitionBack();
            Frames(60);
            GameServer.SignedIn = false;
            garage._TransitionToLeaderboard();
            Frames(60);
            Assert.Same(garage, UIController.Instance.Transitioner.CurrentScreen);
            GameServer.SignedIn = true;
            garage._TransitionToLeaderboard();
            Frames(60);
            Assert.Same(UIController.Instance.LeaderBoardScreen, UIController.Instance.Transitioner.CurrentScreen);
        }

        static void CompleteAll()
        {
            for (int i = 0; i < DailyMissionManager.MissionsPerDay; i++)
            {
                PlayerPrefs.SetInt("DailyMissions.Progress" + i, 100000);
            }
        }

        /// <summary>Runs one of the garage's transitions and returns the screen it lands on.</summary>
        static UIScreen Open(Action transition)
        {
            transition();
            Frames(60);
            return UIController.Instance.Transitioner.CurrentScreen;
        }

        [Fact]
        public void MissionsGrantLoyaltyRewardOnceWhenAllCollected()
        {
            Scene();
            Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(DailyMissionManager)));
            GarageScreen garage = UIController.Instance.GarageScreen;
            MissionScreen screen = UIController.Instance.MissionScreen;
            Assert.Same(screen, Open(garage._TransitionToNext));
            DailyMissionManager manager = DailyMissionManager.Instance;
            Assert.False(manager.IsResetQueued);
            Assert.Equal(3, manager.Missions.Count);
            CompleteAll();
            Set(manager, "m_missions", null);
            for (int i = 0; i < 3; i++)
            {
                manager.CollectMission(i);
            }
            int coins = Profile.PlayerProfile.SoftCurrency.Current;
            Assert.Same(garage, Open(screen.TransitionBack));
            Assert.Same(screen, Open(garage._TransitionToNext));
            Assert.True(manager.HasCollectedDailyReward);
            Assert.Equal(coins + 250, Profile.PlayerProfile.SoftCurrency.Current);
            Assert.IsType<UIDailyMissionRewardPopUp>(PopupManager.Instance.TopPopUp);
            Assert.Same(UIController.Instance.SkinsScreen, Open(screen.TransitionForward));
            screen.OnTransitionInFinished();
            Assert.Equal(coins + 250, Profile.PlayerProfile.SoftCurrency.Current);
        }

        [Fact]
        public void MissionsQueuedResetGrantsEndingDayThenRollsOver()
        {
            Scene();
            PlayerPrefs.SetInt("DailyMissions.Day", (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalDays - 1);
            CompleteAll();
            Open(UIController.Instance.GarageScreen._TransitionToNext);
            DailyMissionManager manager = DailyMissionManager.Instance;
            Assert.False(manager.IsResetQueued);
            Assert.False(manager.HasCompletedDailyMissions);
            Assert.False(manager.HasCollectedDailyReward);
            Assert.Equal(1, manager.RewardIndex);
        }

        [Fact]
        public void InboxReselectsNextEntryByIndexRulesAndGoesBack()
        {
            GameServer.Messages.AddRange(new[] { new GameMessage(), new GameMessage(), new GameMessage() });
            Scene();
            InboxScreen screen = UIController.Instance.InboxScreen;
            Assert.Same(screen, Open(UIController.Instance.GarageScreen._TransitionToInbox));
            MailReselector reselector = screen.GetComponentInChildren<MailReselector>();
            List<UIInboxEntry> entries = reselector.Inbox.Entries;
            Assert.Equal(3, entries.Count);
            reselector.SetLastSelectedChild(entries[2]);
            screen.OnTransitionInFinished();
            Assert.Same(entries[1].CollectButton.gameObject, Selected);
            reselector.SetLastSelectedChild(entries[1]);
            reselector.ReselectNextMessage();
            Assert.Same(entries[1].CollectButton.gameObject, Selected);
            reselector.SetLastSelectedChild(entries[0]);
            reselector.ReselectNextMessage();
            Assert.Same(entries[0].CollectButton.gameObject, Selected);
            reselector.Inbox.Remove(entries[2]);
            reselector.Inbox.Remove(entries[1]);
            EventSystem.current.SetSelectedGameObject(null);
            reselector.SetLastSelectedChild(entries[0]);
            reselector.ReselectNextMessage();
            Assert.Null(Selected);
            screen._OnButtonClick_TransitionBack();
            Assert.False(reselector.ValidChild);
            Frames(60);
            Assert.Same(UIController.Instance.GarageScreen, UIController.Instance.Transitioner.CurrentScreen);
        }

        [Fact]
        public void NewUserPopupPausesShowsInputVariantAndConfirmCloses()
        {
            Scene();
            NufState(NUFManager.NUFState.MissingWeaponEntry);
            IOSControllerManager.Instance.RemoteEnabled = true;
            NUFPopupsScreen popup = Inactive<NUFPopupsScreen>();
            Set(popup, "m_defaultSelected", new List<GameObject>());
            popup.PauseGame = true;
            popup.ClosePopUp = true;
            popup.PhoneNUF = new GameObject("Phone");
            popup.ControllerNUF = new GameObject("Controller");
            popup.RemoteNUF = new GameObject("Remote");
            popup.gameObject.SetActive(true);
            Assert.True(PauseManager.IsPaused);
            Assert.True(popup.RemoteNUF.activeSelf);
            Assert.False(popup.PhoneNUF.activeSelf || popup.ControllerNUF.activeSelf);
            popup.OnButtonClicked();
            Assert.False(PauseManager.IsPaused);
            Assert.Equal(NUFManager.NUFState.NameEntry, NUFManager.Instance.State);
        }

        [Fact]
        public void ConflictPopupShowsSavesAndResolvesWithChosenSource()
        {
            GameServer.ServerSave = new ConflictedCloudSave { Level = 1, SoftCurrency = 777 };
            Scene();
            CloudSaveManager.Instance.ShowConflictPopup();
            UICloudConflictPopup popup = PopupManager.Instance.GetPopup<UICloudConflictPopup>();
            Assert.False(popup.CloudInfo.activeSelf);
            Assert.True(popup.PCubedInfo.activeSelf);
            Assert.Equal(777.FormatCurrency(), Get<Text>(popup.PCubedInfo.GetComponent<UIConflictedCloudSave>(), "m_softCurrency").text);
            popup._OnButtonClick_UseServer();
            Assert.True(CloudSaveManager.Instance.HasConflict);
            popup._OnButtonClick_ConfirmedChoice();
            Assert.False(CloudSaveManager.Instance.HasConflict);
            Assert.Equal(777, Profile.PlayerProfile.SoftCurrency.Current);
            Assert.Equal(777, GameServer.CloudSave.SoftCurrency);
        }

        [Fact]
        public void TopRowShowsTopTierSkinElseShipsFirstAndTimerCountsDown()
        {
            GameServer.Leaderboard = Board(51);
            List<GameReward> prizes = GameServer.Leaderboard.Tiers[0].GameRewards;
            prizes.Add(new GameReward(RewardType.ShipSkins, "FalconGold"));
            Scene();
            UITopLeaderBoardEntry row = Make<UITopLeaderBoardEntry>();
            row.NameLabel = row.DistanceLabel = Label(row);
            row.Perks = Label(row).gameObject;
            row.Ship = Label(row).gameObject;
            row.RowBackground = Make<Image>();
            row.ShipImage = Make<RawImage>();
            row.AdditionalObjToShowHide = new GameObject[0];
            row.Show(true);
            Assert.Equal(0.2f, row.ShipImage.uvRect.y);
            Assert.False(row.Perks.activeSelf);
            prizes.Clear();
            row.Show(true);
            Assert.Equal(0f, row.ShipImage.uvRect.y);
            row.TextHighlightColor = Color.red;
            row.HighlightRow(true);
            Assert.Equal(Color.red, row.NameLabel.color);
            UITournamentTimer timer = Inactive<UITournamentTimer>();
            timer.m_timeLabel = Label(timer);
            timer.m_endsInLabel = new GameObject("EndsIn");
            timer.gameObject.SetActive(true);
            Frames(3);
            Assert.StartsWith("2d 0", timer.m_timeLabel.text);
            Assert.True(timer.m_endsInLabel.activeSelf);
            GameServer.Online = false;
            Frames(1);
            Assert.False(timer.m_endsInLabel.activeSelf);
        }

        [Fact]
        public void BetweenZonesCountsFromPreviousZoneAndFlagsNewBestOncePerRun()
        {
            Profile.PlayerProfile.GameStatistics.SetGreatestDistance(1000);
            Game game = Scene();
            UIBetweenZoneDisplay display = UIController.Instance.Overlay.BetweenZoneDisplay;
            display.gameObject.SetActive(true);
            Animator animator = display.GetComponent<Animator>();
            Transform best = Get<Transform>(display, "m_bestDistanceInfo");
            Set(game.RunStatTracker, "m_accumulatedDistance", 1200);
            display.Play(0, "ID_ZONE_TITLE", "sub");
            Assert.Equal(UILocalise.GetLocalizedString("ID_ZONE_FORMAT", 1), display.ZoneNumber.text);
            Assert.Equal("sub", display.ZoneSubtitle.text);
            Assert.False(best.gameObject.activeSelf);
            Frames(90);
            Assert.True(animator.GetBool("NewBest"));
            Assert.Equal(1200.FormatDistanceWithMeasurement(), display.CurrentDistance.text);
            Set(game.RunStatTracker, "m_accumulatedDistance", 1500);
            display.Play(1, "ID_ZONE_TITLE", "sub");
            Assert.True(best.gameObject.activeSelf);
            Assert.Equal(1200.FormatDistanceWithMeasurement(), display.CurrentDistance.text);
            game.SetState(Game.GameState.FreshRun);
            Assert.False(animator.GetBool("NewBest"));
            display.Play(0, "ID_ZONE_TITLE", "sub");
            Assert.Equal(0.FormatDistanceWithMeasurement(), display.CurrentDistance.text);
        }

        [Fact]
        public void NavigationButtonsLockForQuarterSecondAndTakeTargets()
        {
            NavigationButtons nav = Inactive<NavigationButtons>();
            Animator forwardOn = Make<Animator>();
            Button forward = Make<Button>(null, forwardOn.transform);
            Button backward = Make<Button>(null, Make<Animator>().transform);
            Set(nav, "m_forward", forward);
            Set(nav, "m_backward", backward);
            nav.gameObject.SetActive(true);
            int clicks = 0;
            nav.SetNextButtonTarget(() => clicks++);
            Assert.True(forwardOn.GetBool("On"));
            Frames(7);
            Assert.False(forward.interactable || backward.interactable);
            Frames(1);
            Assert.True(forward.interactable && backward.interactable);
            forward.onClick.Invoke();
            Assert.Equal(1, clicks);
            nav.SetNextButtonTarget(null);
            forward.onClick.Invoke();
            Assert.Equal(1, clicks);
            Assert.False(forwardOn.GetBool("On"));
        }

        static FRUI.NavigationDirection Direction(Navigation.Mode mode, params Selectable[] targets)
        {
            return new FRUI.NavigationDirection { Mode = mode, Selectables = targets };
        }

        [Fact]
        public void ExplicitNavigationTakesFirstUsableTargetAndSelectEventNeedsController()
        {
            Button hidden = Make<Button>();
            hidden.gameObject.SetActive(false);
            Button locked = Make<Button>();
            locked.interactable = false;
            Button usable = Make<Button>();
            FRUI.Directions directions = new FRUI.Directions
            {
                Down = Direction(Navigation.Mode.Explicit, null, hidden, locked, usable),
                Up = Direction(Navigation.Mode.None),
                Left = Direction(Navigation.Mode.Explicit, hidden),
                Right = Direction(Navigation.Mode.Vertical),
            };
            FRButton button = Make<FRButton>();
            button.NavigationDirections = directions;
            FRToggle toggle = Make<FRToggle>();
            toggle.NavigationDirections = directions;
            Assert.Same(usable, button.FindSelectableOnDown());
            Assert.Same(usable, toggle.FindSelectableOnDown());
            Assert.Null(button.FindSelectableOnUp());
            Assert.Null(toggle.FindSelectableOnLeft());
            Assert.Null(button.FindSelectableOnRight());
            int selected = 0;
            button.onSelected.AddListener(() => selected++);
            button.OnSelect(null);
            Assert.Equal(0, selected);
            IOSControllerManager.Instance.ControllersEnabled = true;
            button.OnSelect(null);
            Assert.Equal(1, selected);
        }

        [Fact]
        public void ForceTouchToggleAndTriggers()
        {
            Scene();
            ForceTouchToggle toggle = Inactive<ForceTouchToggle>();
            toggle.ButtonOnToggle = Label(toggle).gameObject;
            toggle.ButtonOffToggle = Label(toggle).gameObject;
            toggle.OnText = new[] { Label(toggle) };
            toggle.OffText = new Text[0];
            toggle.ForceTouchKey = toggle.OnKey = "On";
            toggle.gameObject.SetActive(true);
            Assert.Equal("On: On", toggle.OnText[0].text);
            toggle.Toggle();
            Assert.True(Profile.PlayerProfile.GameSettings.ForceTouchDisabled);
            Assert.False(toggle.ButtonOnToggle.activeSelf);
            Assert.False(Get<GameObject>(UIController.Instance.RunScreen, "m_forceTouchBar").activeSelf);
            Make<UIControllerTrigger>().SetBoolTrue("SkipSplash");
            Assert.True(UIController.Instance.Animator.GetBool("SkipSplash"));
            Make<GameEventTrigger>()._Camera_Shake(0.5f);
            RunCamera camera = Game.Instance.RunCamera;
            Assert.Equal((1f, 0.5f), (Get<float>(camera, "m_shakeTime"), Get<float>(camera, "m_shakeIntensity")));
        }

        [Fact]
        public void AchievementsNeedSignIn()
        {
            Scene();
            UIController.Instance.GarageScreen._TransitionToAchievements();
            Social.Available = true;
            UIController.Instance.GarageScreen._TransitionToAchievements();
            Assert.Equal(1, Social.AchievementsUIShown);
        }

        [Fact]
        public void DayResetSchedulesOneReminder()
        {
            Scene();
            Open(UIController.Instance.GarageScreen._TransitionToNext).OnTransitionInFinished();   // a second reset
            Assert.Equal(DateTime.UtcNow.Date.AddDays(1), Assert.Single(DeviceNotifications.Scheduled).FireDate);
        }
    }
}
