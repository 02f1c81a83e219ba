using System;
using System.Collections.Generic;
using System.Reflection;
using MelriLor.Core;
using MelriLor.PCubed;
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
        static T Inactive<T>(string name = null, Transform parent = null) where T : Component
        {
            GameObject go = new GameObject(name ?? typeof(T).Name);
            go.SetActive(false);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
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

        /// <summary>The game scene as the host builds it, run into the garage.</summary>
        static Game Scene()
        {
            NufState(NUFManager.NUFState.Completed);
            Game game = GameScene.Build();
            Frames(3);
            return game;
        }

        [Fact]
        public void ScreenSelectsQueuedOnceThenPreviousThenFirstActiveDefault()
        {
            UIScreen screen = Inactive<UIScreen>();
            Button hidden = Child<Button>(screen);
            hidden.gameObject.SetActive(false);
            Text plain = Label(screen);
            Button first = Child<Button>(screen);
            Set(screen, "m_defaultSelected", new List<GameObject> { hidden.gameObject, plain.gameObject, first.gameObject });
            screen.gameObject.SetActive(true);
            Assert.Same(first.gameObject, Selected);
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
        }

        [Fact]
        public void ScreenReselectsAfterQuarterSecondOnlyWithController()
        {
            UIScreen screen = Inactive<UIScreen>();
            Set(screen, "m_defaultSelected", new List<GameObject>());
            screen.gameObject.SetActive(true);
            Button a = Child<Button>(screen);
            Button b = Child<Button>(screen);
            screen.SetSelected(a.gameObject);
            EventSystem.current.SetSelectedGameObject(b.gameObject);
            Frames(10);
            Assert.Same(b.gameObject, Selected);
            IOSControllerManager.Instance.ControllersEnabled = true;
            screen.SetSelected(a.gameObject);
            EventSystem.current.SetSelectedGameObject(b.gameObject);
            Frames(7);
            Assert.Same(b.gameObject, Selected);
            Frames(1);
            Assert.Same(a.gameObject, Selected);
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
            game.SetState(Game.GameState.Intro);
            intro._OnButtonClick_TransitionToGarage();
            Assert.Equal(Game.GameState.Intro, game.State);
        }

        [Fact]
        public void IntroSkipsGarageOnlyOnceHangarIsIdle()
        {
            Scene();
            NufState(NUFManager.NUFState.FirstRun);
            IntroScreen intro = Make<IntroScreen>();
            intro._OnButtonClick_TransitionToGarage();
            Assert.False(Get<bool>(intro, "m_complete"));
            HangarController.Instance.Animator.Play("HangarIntroIdle");
            intro._OnButtonClick_TransitionToGarage();
            Assert.True(Get<bool>(intro, "m_complete"));
        }

        [Fact]
        public void IntroWithConflictOpensPopupOrNameEntryEarlyInNewUserFlow()
        {
            GameServer.ServerSave = new ConflictedCloudSave { Level = 40 };
            Scene();
            Assert.True(CloudSaveManager.Instance.HasConflict);
            Make<IntroScreen>()._OnButtonClick_TransitionToGarage();
            Assert.IsType<UICloudConflictPopup>(PopupManager.Instance.TopPopUp);
            NufState(NUFManager.NUFState.MissingWeaponEntry);
            Make<IntroScreen>()._OnButtonClick_TransitionToGarage();
            Assert.Equal(NUFManager.NUFState.NameEntry, NUFManager.Instance.State);
        }

        class Garage
        {
            public GarageScreen Screen;
            public UILeaderBoardEntry Entry;
            public GameObject Wheel, TierInfo;
            public Text TierText;
        }

        static Garage MakeGarage()
        {
            Garage g = new Garage();
            g.Screen = Inactive<GarageScreen>();
            Set(g.Screen, "m_defaultSelected", new List<GameObject>());
            g.Screen.gameObject.AddComponent<Animator>();
            g.Entry = Child<UILeaderBoardEntry>(g.Screen);
            g.Entry.NameLabel = Label(g.Entry);
            g.Entry.DistanceLabel = Label(g.Entry);
            g.Wheel = new GameObject("Wheel");
            g.TierText = Make<Text>("TierInfo");
            g.TierInfo = g.TierText.gameObject;
            g.Screen.PlayerEntry = g.Entry.gameObject;
            g.Screen.LoadingWheel = g.Wheel;
            g.Screen.NextTierInfo = g.TierInfo;
            g.Screen.TierInfo = Make<Button>();
            g.Screen.gameObject.SetActive(true);
            return g;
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
            Garage g = MakeGarage();
            Frames(2);
            Assert.False(g.Screen.TierInfo.gameObject.activeSelf);
            GameServer.Leaderboard = Board(48, "other", 10);
            Game.Instance.SetState(Game.GameState.Hangar);
            Frames(2);
            Assert.False(g.Entry.NameLabel.gameObject.activeSelf);
            Assert.True(g.Screen.TierInfo.gameObject.activeSelf);
            GameServer.Leaderboard.Scores["me"] = 5;
            Game.Instance.SetState(Game.GameState.Hangar);
            Frames(2);
            Assert.True(g.Entry.NameLabel.gameObject.activeSelf);
            Assert.Equal("me", g.Entry.NameLabel.text);
            Assert.Equal(2, LeaderboardManager.Instance.PlayersRank);
            GameServer.Latency = 30f;
            Game.Instance.SetState(Game.GameState.Hangar);
            Assert.True(g.Wheel.activeSelf);
            Assert.False(g.TierInfo.activeSelf);
            Frames(301);
            Assert.False(g.Wheel.activeSelf);
            Assert.True(g.TierInfo.activeSelf);
            Assert.Equal(UILocalise.GetLocalizedString("ID_LB_REFRESH_FAILED"), g.TierText.text);
            GameServer.SignedIn = false;
            g.Screen.UpdateLeaderboardInfoUI();
            Assert.False(g.Screen.TierInfo.gameObject.activeSelf);
            Assert.False(g.Wheel.activeSelf);
        }

        [Fact]
        public void GarageExpiredBoardOpensItsPopupOnceAndBlocksLeaderboard()
        {
            GameServer.Leaderboard = Board(-1);
            Scene();
            Garage g = MakeGarage();
            Frames(3);
            Assert.IsType<UILeaderboardExpiredPopup>(PopupManager.Instance.TopPopUp);
            Assert.False(LeaderboardManager.Instance.ShouldShowLeaderboardExpiredPopup);
            Assert.False(g.Screen.TierInfo.gameObject.activeSelf);
            PopupManager.Instance.ClosePopup(null);
            g.Screen._TransitionToLeaderboard();
            Assert.IsType<UILeaderboardExpiredPopup>(PopupManager.Instance.TopPopUp);
            Assert.NotSame(UIController.Instance.LeaderBoardScreen, UIController.Instance.Transitioner.CurrentScreen);
        }

        [Fact]
        public void GarageTransitionsRaiseShieldAndNeedOnlineForLeaderboard()
        {
            GameServer.Leaderboard = Board(48);
            Scene();
            GarageScreen garage = UIController.Instance.GarageScreen;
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

        [Fact]
        public void GarageReplayToggleAndSyncFollowRecorderAndConflict()
        {
            Scene();
            MelriLor.Social.ScreenRecorder.Instance.Supported = true;
            Garage g = MakeGarage();
            g.Screen.ReplayKitButton = Make<Toggle>().gameObject;
            g.Screen.gameObject.SetActive(false);
            g.Screen.gameObject.SetActive(true);
            Assert.True(g.Screen.ReplayKitButton.activeSelf);
            g.Screen._OnToggle_ToggleReplayRecordingEnabled(true);
            Assert.False(MelriLor.Social.ScreenRecorder.Instance.ReplayKitEnabled());
            Profile.PlayerProfile.GameSettings.ReplayKitUpsellAccepted = true;
            g.Screen._OnToggle_ToggleReplayRecordingEnabled(true);
            Assert.True(MelriLor.Social.ScreenRecorder.Instance.ReplayKitEnabled());
            g.Screen.OnTransitionInFinished();
            Assert.Equal(Profile.PlayerProfile.SoftCurrency.Current, GameServer.ServerSave.SoftCurrency);
        }

        static MissionScreen Missions()
        {
            MissionScreen screen = Inactive<MissionScreen>();
            Set(screen, "m_defaultSelected", new List<GameObject>());
            Child<ButtonGroupReselector>(screen);
            screen.MissionGroup = Inactive<UIDailyMissionGroup>(null, screen.transform);
            Set(screen.MissionGroup, "m_descriptions", new[] { Label(screen), Label(screen), Label(screen) });
            Set(screen.MissionGroup, "m_progress", new[] { Label(screen), Label(screen), Label(screen) });
            Set(screen.MissionGroup, "m_collectButtons", new[] { Child<Button>(screen), Child<Button>(screen), Child<Button>(screen) });
            screen.MissionGroup.gameObject.SetActive(true);
            screen.LoyaltyPopulator = Child<UILoyaltyRewardPopulator>(screen);
            Set(screen.LoyaltyPopulator, "m_dayLabel", Label(screen));
            Set(screen.LoyaltyPopulator, "m_rewardLabel", Label(screen));
            screen.gameObject.SetActive(true);
            return screen;
        }

        static void CompleteAll()
        {
            for (int i = 0; i < DailyMissionManager.MissionsPerDay; i++)
            {
                PlayerPrefs.SetInt("DailyMissions.Progress" + i, 100000);
            }
        }

        [Fact]
        public void MissionsGrantLoyaltyRewardOnceWhenAllCollected()
        {
            Scene();
            MissionScreen screen = Missions();
            screen.OnTransitionInFinished();
            Assert.False(DailyMissionManager.Instance.IsResetQueued);
            Assert.Equal(3, DailyMissionManager.Instance.Missions.Count);
            CompleteAll();
            DailyMissionManager manager = DailyMissionManager.Instance;
            Set(manager, "m_missions", null);
            for (int i = 0; i < 3; i++)
            {
                manager.CollectMission(i);
            }
            int coins = Profile.PlayerProfile.SoftCurrency.Current;
            screen.OnTransitionInFinished();
            Assert.True(manager.HasCollectedDailyReward);
            Assert.Equal(coins + 250, Profile.PlayerProfile.SoftCurrency.Current);
            Assert.IsType<UIDailyMissionRewardPopUp>(PopupManager.Instance.TopPopUp);
            screen.OnTransitionInFinished();
            Assert.Equal(coins + 250, Profile.PlayerProfile.SoftCurrency.Current);
        }

        [Fact]
        public void MissionsQueuedResetGrantsEndingDayThenRollsOver()
        {
            Scene();
            PlayerPrefs.SetInt("DailyMissions.Day", (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalDays - 1);
            CompleteAll();
            MissionScreen screen = Missions();
            screen.OnTransitionInFinished();
            DailyMissionManager manager = DailyMissionManager.Instance;
            Assert.False(manager.IsResetQueued);
            Assert.False(manager.HasCompletedDailyMissions);
            Assert.False(manager.HasCollectedDailyReward);
            Assert.Equal(1, manager.RewardIndex);
        }

        static MailReselector Inbox(int count, out InboxPopulator inbox)
        {
            inbox = Inactive<InboxPopulator>();
            FenbeLio().Messages.Clear();
            UIInboxEntry prefab = Inactive<UIInboxEntry>();
            prefab.CollectButton = Child<Button>(prefab);
            Set(inbox, "m_entryPrefab", prefab);
            for (int i = 0; i < count; i++)
            {
                FenbeLio().Messages.Add(new GameMessage());
            }
            inbox.gameObject.SetActive(true);
            MailReselector reselector = inbox.gameObject.AddComponent<MailReselector>();
            reselector.Inbox = inbox;
            return reselector;
        }

        static MelriLor.FenbeLio.FenbeLioMessageReceiver FenbeLio()
        {
            return MelriLor.FenbeLio.FenbeLioMessageReceiver.Instance;
        }

        [Fact]
        public void InboxReselectsNextEntryByIndexRules()
        {
            InboxPopulator inbox;
            MailReselector reselector = Inbox(3, out inbox);
            List<UIInboxEntry> entries = new List<UIInboxEntry>(inbox.Entries);
            reselector.SetLastSelectedChild(entries[2]);
            reselector.ReselectNextMessage();
            Assert.Same(entries[1].CollectButton.gameObject, Selected);
            reselector.SetLastSelectedChild(entries[1]);
            reselector.ReselectNextMessage();
            Assert.Same(entries[1].CollectButton.gameObject, Selected);
            reselector.SetLastSelectedChild(entries[0]);
            reselector.ReselectNextMessage();
            Assert.Same(entries[0].CollectButton.gameObject, Selected);
            EventSystem.current.SetSelectedGameObject(null);
            MailReselector single = Inbox(1, out inbox);
            single.SetLastSelectedChild(inbox.Entries[0]);
            single.ReselectNextMessage();
            Assert.Null(Selected);
        }

        [Fact]
        public void InboxScreenRestoresSelectionAndGoesBack()
        {
            Scene();
            InboxScreen screen = Inactive<InboxScreen>();
            Set(screen, "m_defaultSelected", new List<GameObject>());
            InboxPopulator inbox;
            MailReselector reselector = Inbox(2, out inbox);
            inbox.transform.SetParent(screen.transform, false);
            screen.gameObject.SetActive(true);
            reselector.SetLastSelectedChild(inbox.Entries[1]);
            screen.OnTransitionInFinished();
            Assert.Same(inbox.Entries[0].CollectButton.gameObject, Selected);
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

        static UIConflictedCloudSave SaveBox(out Text level)
        {
            UIConflictedCloudSave box = Make<UIConflictedCloudSave>();
            level = Label(box);
            Set(box, "m_level", level);
            Set(box, "m_softCurrency", Label(box));
            Set(box, "m_hardCurrency", Label(box));
            return box;
        }

        [Fact]
        public void ConflictPopupShowsSavesAndResolvesWithChosenSource()
        {
            GameServer.ServerSave = new ConflictedCloudSave { Level = 1, SoftCurrency = 777 };
            Scene();
            UICloudConflictPopup popup = Inactive<UICloudConflictPopup>();
            Set(popup, "m_defaultSelected", new List<GameObject>());
            Text server;
            popup.LocalInfo = SaveBox(out _).gameObject;
            popup.PCubedInfo = SaveBox(out server).gameObject;
            popup.CloudInfo = SaveBox(out _).gameObject;
            popup.ConfirmationInfo = SaveBox(out _).gameObject;
            popup.gameObject.SetActive(true);
            popup.UpdateInfo(GameServer.ServerSave, null);
            Assert.False(popup.CloudInfo.activeSelf);
            Assert.True(popup.PCubedInfo.activeSelf);
            Assert.Equal(UILocalise.GetLocalizedString("ID_LEVEL", 1), server.text);
            popup._OnButtonClick_UseServer();
            Assert.True(CloudSaveManager.Instance.HasConflict);
            popup._OnButtonClick_ConfirmedChoice();
            Assert.False(CloudSaveManager.Instance.HasConflict);
            Assert.Equal(777, Profile.PlayerProfile.SoftCurrency.Current);
            Assert.Equal(777, GameServer.CloudSave.SoftCurrency);
        }

        [Fact]
        public void TopRowHidesPerksAndSwapsHighlightColours()
        {
            Scene();
            UITopLeaderBoardEntry row = Make<UITopLeaderBoardEntry>();
            row.NameLabel = Label(row);
            row.DistanceLabel = Label(row);
            row.Perks = new GameObject("Perks");
            row.Ship = new GameObject("Ship");
            row.RowBackground = Make<Image>();
            row.AdditionalObjToShowHide = new GameObject[0];
            row.RowBackgroundHighlightColor = new Color(1f, 0f, 0f);
            row.TextHighlightColor = new Color(0f, 0f, 1f);
            row.Show(true);
            Assert.False(row.Perks.activeSelf);
            Assert.True(row.Ship.activeSelf);
            row.HighlightRow(true);
            Assert.Equal(new Color(1f, 0f, 0f), row.RowBackground.color);
            Assert.Equal(new Color(0f, 0f, 1f), row.NameLabel.color);
        }

        [Fact]
        public void TournamentTimerCountsDownAndHidesWhenOffline()
        {
            GameServer.Leaderboard = Board(51);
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
    

        static void Put(object target, string property, object value)
        {
            PropertyInfo info = target.GetType().GetProperty(property);
            if (info.CanWrite)
            {
                info.SetValue(target, value);
            }
            else
            {
                Set(target, "m_" + char.ToLower(property[0]) + property.Substring(1), value);
            }
        }

        [Fact]
        public void BetweenZonesCountsFromPreviousZoneAndFlagsNewBestOncePerRun()
        {
            Game game = Scene();
            UIBetweenZoneDisplay display = Inactive<UIBetweenZoneDisplay>();
            Animator animator = display.gameObject.AddComponent<Animator>();
            display.ZoneNumber = Label(display);
            display.ZoneTitle = Label(display);
            display.ZoneSubtitle = Label(display);
            display.CurrentDistance = Label(display);
            display.BestDistance = Label(display);
            Set(display, "m_distanceSlider", Child<Slider>(display));
            Transform best = new GameObject("Best").transform;
            Set(display, "m_bestDistanceInfo", best);
            Set(display, "ShardCounter", Make<Text>(null, new GameObject("Shards").transform));
            display.gameObject.SetActive(true);
            Put(game.RunStatTracker, "GreatestDistance", 1000);
            Put(game.RunStatTracker, "DistanceTravelled", 1200);
            display.Play(0, "ID_ZONE_TITLE", "sub");
            Assert.Equal(UILocalise.GetLocalizedString("ID_ZONE_FORMAT", 1), display.ZoneNumber.text);
            Assert.Equal("sub", display.ZoneSubtitle.text);
            Assert.False(best.gameObject.activeSelf);
            Frames(90);
            Assert.True(animator.GetBool("NewBest"));
            Assert.Equal(1200.FormatDistanceWithMeasurement(), display.CurrentDistance.text);
            Put(game.RunStatTracker, "DistanceTravelled", 1500);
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
        public void ForceTouchToggleLabelsAndFlipsProfileSetting()
        {
            Scene();
            ForceTouchToggle toggle = Inactive<ForceTouchToggle>();
            toggle.ButtonOnToggle = new GameObject("On");
            toggle.ButtonOffToggle = new GameObject("Off");
            toggle.OnText = new[] { Label(toggle) };
            toggle.OffText = new Text[0];
            toggle.ForceTouchKey = "ID_FORCE_TOUCH";
            toggle.OnKey = "ID_ON";
            toggle.gameObject.SetActive(true);
            bool wasDisabled = Profile.PlayerProfile.GameSettings.ForceTouchDisabled;
            Assert.Equal(UILocalise.GetLocalizedString("ID_FORCE_TOUCH") + ": " + UILocalise.GetLocalizedString("ID_ON"), toggle.OnText[0].text);
            toggle.Toggle();
            Assert.NotEqual(wasDisabled, Profile.PlayerProfile.GameSettings.ForceTouchDisabled);
            Assert.Equal(wasDisabled, toggle.ButtonOnToggle.activeSelf);
            Assert.NotEqual(wasDisabled, toggle.ButtonOffToggle.activeSelf);
        }

        [Fact]
        public void TriggersDriveUIAnimatorAndCameraShake()
        {
            Animator root = Make<Animator>("UIRoot");
            root.gameObject.tag = "UIRoot";
            UIControllerTrigger trigger = Make<UIControllerTrigger>();
            trigger.SetBoolTrue("SkipSplash");
            Assert.True(root.GetBool("SkipSplash"));
            trigger.SetBoolFalse("SkipSplash");
            Assert.False(root.GetBool("SkipSplash"));
            float[] shake = null;
            GameEventManager.Instance.CameraShakeNoisy = (a, b) => shake = new[] { a, b };
            Make<GameEventTrigger>()._Camera_Shake(0.5f);
            GameEventManager.Instance.CameraShakeNoisy = null;
            Assert.Equal(new[] { 1f, 0.5f }, shake);
        }
    }
}
