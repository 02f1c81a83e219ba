/*
 * Exercises the menu layer on the scene that GameScene.Build creates. It covers screen selection,
 * the intro and splash taps into the garage, the garage's leaderboard, replay, settings and
 * leaderboard transitions, daily missions, the inbox, the new-user popup steps, the cloud conflict
 * popup, the leaderboard screen, the between-zone display and the mission navigation buttons. The
 * constructor resets GameServer, turns TV mode off and installs a fresh EventSystem before each
 * test, and Dispose resets the server again. Helpers write the PlayerPrefs keys the game reads and
 * reach private fields through the inherited Get and Set. Frames advances time before each
 * assertion on the screen the transitioner lands on.
 */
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
    /// <summary>
    /// Make, Get, Set and Frames are not declared here and come from TestScene.
    /// </summary>
    public class MenuTests : TestScene
    {
        /// <summary>
        /// Runs before every test. A new EventSystem is made current so that Selected reads only
        /// this test's selection.
        /// </summary>
        public MenuTests()
        {
            GameServer.Reset();
            TVDetector.IsTV = false;
            EventSystem.current = Make<EventSystem>();
        }

        /// <summary>
        /// GameServer is reset on the way out as well, so boards, messages, saves and latency set
        /// by one test do not reach the next.
        /// </summary>
        public override void Dispose()
        {
            GameServer.Reset();
            base.Dispose();
        }

        /// <summary>A component on an inactive object, so its fields are set before OnEnable, as a scene loads them.</summary>
        static T Inactive<T>() where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            // Deactivating before AddComponent also holds back Awake until the caller activates
            // the object.
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        static T Child<T>(Component parent) where T : Component
        {
            // Passes no name, only the parent's transform, so the new object is nested under the
            // parent and is active or inactive along with it.
            return Make<T>(null, parent.transform);
        }

        static Text Label(Component parent)
        {
            return Child<Text>(parent);
        }

        /// <summary>
        /// Null when nothing is selected. Several tests clear the selection first and then check
        /// whether something reselects it.
        /// </summary>
        static GameObject Selected
        {
            get { return EventSystem.current.currentSelectedGameObject; }
        }

        /// <summary>
        /// Stores the enum's int value under "NUF.State". Scene and the new-user test write it
        /// before GameScene.Build, and other tests rewrite it mid-test to change the next tap's
        /// path.
        /// </summary>
        static void NufState(NUFManager.NUFState state)
        {
            PlayerPrefs.SetInt("NUF.State", (int)state);
        }

        /// <summary>
        /// Reflects into AudioManager's private m_managed dictionary. A sound counts as played when
        /// its name is a key there.
        /// </summary>
        static bool Played(string sfx)
        {
            return Get<System.Collections.IDictionary>(AudioManager.Instance, "m_managed").Contains(sfx);
        }

        /// <summary>The game scene as the host builds it, run into the garage.</summary>
        static Game Scene()
        {
            // Completed is stored before the build. The new-user test instead stores
            // MissingWeaponEntry and gets a popup at each step.
            NufState(NUFManager.NUFState.Completed);
            Game game = GameScene.Build();
            // Twelve frames are the wait that both this helper and the new-user loop use before
            // inspecting the built scene.
            Frames(12);
            return game;
        }

        [Fact]
        public void ScreenSelectsQueuedOnceThenPreviousThenFirstActiveDefaultAndReselects()
        {
            // Built inactive so that m_defaultSelected is filled before activation picks the first
            // selection.
            UIScreen screen = Inactive<UIScreen>();
            Button hidden = Child<Button>(screen);
            hidden.gameObject.SetActive(false);
            Text plain = Label(screen);
            Button first = Child<Button>(screen);
            // The list holds an inactive button, a plain Text and an active button. On activation
            // the first two are passed over and the third becomes the selection.
            Set(screen, "m_defaultSelected", new List<GameObject> { hidden.gameObject, plain.gameObject, first.gameObject });
            screen.gameObject.SetActive(true);
            Assert.Same(first.gameObject, Selected);
            EventSystem.current.SetSelectedGameObject(null);
            // Controllers are not enabled yet, so ten frames pass and the cleared selection stays
            // null.
            Frames(10);
            Assert.Null(Selected);
            Button previous = Child<Button>(screen);
            // A PreviousSelection takes precedence over the default list.
            screen.PreviousSelection = previous.gameObject;
            Assert.Same(previous.gameObject, screen.GetDefaultSelected());
            Toggle queued = Child<Toggle>(screen);
            screen.QueueNextDefaultObject(queued.gameObject);
            // Two objects are queued, but only the first is returned, and only once. The next call
            // already falls back to PreviousSelection, so the plain Text queued second is never
            // handed out.
            screen.QueueNextDefaultObject(plain.gameObject);
            Assert.Same(queued.gameObject, screen.GetDefaultSelected());
            Assert.Same(previous.gameObject, screen.GetDefaultSelected());
            // With the previous selection inactive, the lookup falls back to the first active
            // entry in the default list.
            previous.gameObject.SetActive(false);
            Assert.Same(first.gameObject, screen.GetDefaultSelected());
            // With controllers enabled, a cleared selection is restored to the object last passed
            // to SetSelected. It is still null after seven frames and returns on the eighth.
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
            // Clearing CurrentScreen means the assertion below proves that the tap itself made the
            // garage current.
            UIController.Instance.Transitioner.CurrentScreen = null;
            IntroScreen intro = Make<IntroScreen>();
            // One tap moves the game to Hangar, makes the garage current, sets SkipSplash on the
            // UI animator and plays the start-button sound.
            intro._OnButtonClick_TransitionToGarage();
            Assert.Equal(Game.GameState.Hangar, game.State);
            Assert.Same(UIController.Instance.GarageScreen, UIController.Instance.Transitioner.CurrentScreen);
            Assert.True(UIController.Instance.Animator.GetBool("SkipSplash"));
            Assert.True(Played(FRAudioLibrary.Instance.StartButtonPress));
            // A second tap on the same IntroScreen is ignored even after the state is put back to
            // Intro, so each screen instance enters only once.
            game.SetState(Game.GameState.Intro);
            intro._OnButtonClick_TransitionToGarage();
            Assert.Equal(Game.GameState.Intro, game.State);
            // With the NUF back at FirstRun, a fresh screen's tap is ignored until the hangar
            // animator is playing HangarIntroIdle. After that the game goes to InitialisingRun
            // instead of Hangar.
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
            // A ConflictedCloudSave on the server gives CloudSaveManager a conflict as soon as the
            // scene has started.
            GameServer.ServerSave = new ConflictedCloudSave { Level = 40 };
            Scene();
            Assert.True(CloudSaveManager.Instance.HasConflict);
            // With the conflict present, the intro tap puts the cloud conflict popup on top.
            Make<IntroScreen>()._OnButtonClick_TransitionToGarage();
            Assert.IsType<UICloudConflictPopup>(PopupManager.Instance.TopPopUp);
            PopupManager.Instance.ClosePopup(null);
            // The splash screen is fetched even while inactive and switched on. Its own tap brings
            // the popup back after it was closed.
            UISplashScreen splash = UIController.Instance.GetComponentInChildren<UISplashScreen>(true);
            splash.gameObject.SetActive(true);
            splash._OnButtonClick_TransitionToGarage();
            Assert.IsType<UICloudConflictPopup>(PopupManager.Instance.TopPopUp);
            // At MissingWeaponEntry with SkipSplash cleared, the intro tap advances NUFManager to
            // NameEntry.
            NufState(NUFManager.NUFState.MissingWeaponEntry);
            UIController.Instance.Animator.SetBool("SkipSplash", false);
            Make<IntroScreen>()._OnButtonClick_TransitionToGarage();
            Assert.Equal(NUFManager.NUFState.NameEntry, NUFManager.Instance.State);
        }

        /// <summary>
        /// Builds a board that ends endHours from now. aliasScores alternates alias and boxed int
        /// score, so ("top", 30, "me", 20) yields two entries and the arguments must come in pairs.
        /// Going by the tier row test, the second and third constructor arguments form the rank
        /// range, so tier 1 covers rank 1 and tier 2 covers ranks 2 to 10, both without rewards.
        /// </summary>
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
            // The alias "me" is how the garage finds the player's own row on the board.
            Profile.PlayerProfile.FenbeLio.Alias = "me";
            GarageScreen garage = UIController.Instance.GarageScreen;
            UILeaderBoardEntry entry = garage.PlayerEntry.GetComponent<UILeaderBoardEntry>();
            // No leaderboard has been set, so the tier info stays hidden.
            Assert.False(garage.TierInfo.gameObject.activeSelf);
            // The player is not on this board. After re-entering Hangar and two frames, the name
            // label is hidden and the next-tier text reads tier 1.
            GameServer.Leaderboard = Board(48, "other", 10);
            Game.Instance.SetState(Game.GameState.Hangar);
            Frames(2);
            Assert.False(entry.NameLabel.gameObject.activeSelf);
            Assert.True(garage.TierInfo.gameObject.activeSelf);
            Assert.Equal("Next tier: 1", garage.NextTierInfo.GetComponentInChildren<Text>().text);
            // A score of 5 under other's 10 puts the player second, so the entry shows the alias
            // and a rank of 2.
            GameServer.Leaderboard.Scores["me"] = 5;
            Game.Instance.SetState(Game.GameState.Hangar);
            Frames(2);
            Assert.True(entry.NameLabel.gameObject.activeSelf);
            Assert.Equal("me", entry.NameLabel.text);
            Assert.Equal("2", Get<Text>(entry, "m_rankLabel").text);
            // With latency set to 30, re-entering Hangar shows the loading wheel at once and hides
            // the next-tier text. After 301 frames the wheel is gone and the text holds the
            // localised refresh-failed message.
            GameServer.Latency = 30f;
            Game.Instance.SetState(Game.GameState.Hangar);
            Assert.True(garage.LoadingWheel.activeSelf);
            Assert.False(garage.NextTierInfo.activeSelf);
            Frames(301);
            Assert.False(garage.LoadingWheel.activeSelf);
            Assert.True(garage.NextTierInfo.activeSelf);
            Assert.Equal(UILocalise.GetLocalizedString("ID_LB_REFRESH_FAILED"), garage.NextTierInfo.GetComponentInChildren<Text>().text);
            // Once signed out, a direct UI update hides both the tier info and the wheel.
            GameServer.SignedIn = false;
            garage.UpdateLeaderboardInfoUI();
            Assert.False(garage.TierInfo.gameObject.activeSelf);
            Assert.False(garage.LoadingWheel.activeSelf);
        }

        [Fact]
        public void GarageExpiredBoardOpensItsPopupOnceAndBlocksLeaderboard()
        {
            // The board ended an hour before the scene is built.
            GameServer.Leaderboard = Board(-1);
            Scene();
            GarageScreen garage = UIController.Instance.GarageScreen;
            // The expired popup opens during startup and the should-show flag is cleared, while
            // the tier info stays hidden.
            Assert.IsType<UILeaderboardExpiredPopup>(PopupManager.Instance.TopPopUp);
            Assert.False(LeaderboardManager.Instance.ShouldShowLeaderboardExpiredPopup);
            Assert.False(garage.TierInfo.gameObject.activeSelf);
            PopupManager.Instance.ClosePopup(null);
            // The leaderboard transition reopens the expired popup instead of switching screens.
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
            // Recording is supported but the upsell is not yet accepted. Turning the toggle on
            // opens the upsell popup and sets the toggle back off.
            ScreenRecorder.Instance.Supported = true;
            Toggle toggle = garage.ReplayKitButton.GetComponent<FRToggle>();
            toggle.isOn = true;
            garage._OnToggle_ToggleReplayRecordingEnabled(true);
            Assert.IsType<ReplayKitUpsellPopup>(PopupManager.Instance.TopPopUp);
            Assert.False(toggle.isOn);
            // Once the upsell is accepted, the same call enables ReplayKit.
            Profile.PlayerProfile.GameSettings.ReplayKitUpsellAccepted = true;
            garage._OnToggle_ToggleReplayRecordingEnabled(true);
            Assert.True(ScreenRecorder.Instance.ReplayKitEnabled());
            // The profile's game count is raised locally, and OnTransitionInFinished copies it
            // into the server's cloud save.
            Profile.PlayerProfile.GameStatistics.GameCount++;
            garage.OnTransitionInFinished();
            Assert.Equal(1, GameServer.CloudSave.GameCount);
            // Clicking the tier info plays the shared button sound.
            garage.TierInfo.onClick.Invoke();
            Assert.True(Played(UIScreen.ButtonSFX));
            // The input shield is on right after the transition starts, and sixty frames later
            // settings is current.
            garage._TransitionToSettings();
            Assert.True(InputShield.Instance.IsEnabled);
            Frames(60);
            Assert.Same(UIController.Instance.SettingsScreen, UIController.Instance.Transitioner.CurrentScreen);
            UIController.Instance.SettingsScreen._OnButtonClick_TransitionBack();
            Frames(60);
            // While signed out, the leaderboard transition leaves the garage current.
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
            // Writes a progress of 100000 for every mission slot, the value that CompleteAll's
            // callers then treat as completed missions.
            for (int i = 0; i < DailyMissionManager.MissionsPerDay; i++)
            {
                PlayerPrefs.SetInt("DailyMissions.Progress" + i, 100000);
            }
        }

        /// <summary>Runs one of the garage's transitions and returns the screen it lands on.</summary>
        static UIScreen Open(Action transition)
        {
            transition();
            // Sixty frames is the wait every test uses for a transition to settle before
            // CurrentScreen is read.
            Frames(60);
            return UIController.Instance.Transitioner.CurrentScreen;
        }

        [Fact]
        public void MissionsGrantLoyaltyRewardOnceWhenAllCollected()
        {
            Scene();
            // A coin pickup on the same day does not queue a reset, either before the mission
            // screen opens or after.
            GameEventManager.Instance.CoinPickedUp(1);
            Assert.False(DailyMissionManager.Instance.IsResetQueued);
            GarageScreen garage = UIController.Instance.GarageScreen;
            MissionScreen screen = UIController.Instance.MissionScreen;
            // The garage's forward transition leads to the mission screen.
            Assert.Same(screen, Open(garage._TransitionToNext));
            DailyMissionManager manager = DailyMissionManager.Instance;
            Assert.False(manager.IsResetQueued);
            Assert.Equal(3, manager.Missions.Count);
            CompleteAll();
            Set(manager, "m_missions", null);
            // Every collect button in the mission group is clicked, and the button sound plays.
            foreach (Button collect in Get<Button[]>(screen.MissionGroup, "m_collectButtons"))
            {
                collect.onClick.Invoke();
            }
            Assert.True(Played(UIScreen.ButtonSFX));
            // The loyalty reward is paid when the screen is next entered, not on the clicks. Coins
            // are noted before leaving, and on return 250 have been added, HasCollectedDailyReward
            // is set and the reward popup is on top.
            int coins = Profile.PlayerProfile.SoftCurrency.Current;
            Assert.Same(garage, Open(screen.TransitionBack));
            Assert.Same(screen, Open(garage._TransitionToNext));
            Assert.True(manager.HasCollectedDailyReward);
            Assert.Equal(coins + 250, Profile.PlayerProfile.SoftCurrency.Current);
            Assert.IsType<UIDailyMissionRewardPopUp>(PopupManager.Instance.TopPopUp);
            // Forward leads to skins. Calling OnTransitionInFinished once more leaves the coin
            // total unchanged, so the reward is not paid twice.
            Assert.Same(UIController.Instance.SkinsScreen, Open(screen.TransitionForward));
            screen.OnTransitionInFinished();
            Assert.Equal(coins + 250, Profile.PlayerProfile.SoftCurrency.Current);
        }

        [Fact]
        public void MissionsQueuedResetGrantsEndingDayThenRollsOver()
        {
            Scene();
            // Stores yesterday's day number, counted in whole days since the Unix epoch. If today
            // is day 20000, the stored value is 19999.
            PlayerPrefs.SetInt("DailyMissions.Day", (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalDays - 1);
            CompleteAll();
            GameEventManager.Instance.CoinPickedUp(1);
            int coins = Profile.PlayerProfile.SoftCurrency.Current;
            // Opening missions pays the ending day's 250 coins with its popup, then rolls over.
            // The reset is no longer queued, both completion flags are cleared and RewardIndex
            // becomes 1.
            Open(UIController.Instance.GarageScreen._TransitionToNext);
            Assert.IsType<UIDailyMissionRewardPopUp>(PopupManager.Instance.TopPopUp);
            Assert.Equal(coins + 250, Profile.PlayerProfile.SoftCurrency.Current);
            DailyMissionManager manager = DailyMissionManager.Instance;
            Assert.False(manager.IsResetQueued);
            Assert.False(manager.HasCompletedDailyMissions);
            Assert.False(manager.HasCollectedDailyReward);
            Assert.Equal(1, manager.RewardIndex);
        }

        [Fact]
        public void InboxReselectsNextEntryByIndexRulesAndGoesBack()
        {
            // Three messages on the server give the inbox three entries.
            GameServer.Messages.AddRange(new[] { new GameMessage(), new GameMessage(), new GameMessage() });
            Scene();
            InboxScreen screen = UIController.Instance.InboxScreen;
            Assert.Same(screen, Open(UIController.Instance.GarageScreen._TransitionToInbox));
            MailReselector reselector = screen.GetComponentInChildren<MailReselector>();
            List<UIInboxEntry> entries = reselector.Inbox.Entries;
            Assert.Equal(3, entries.Count);
            // If the last selected child is the final entry, index 2, OnTransitionInFinished
            // selects the collect button of entry 1.
            reselector.SetLastSelectedChild(entries[2]);
            screen.OnTransitionInFinished();
            Assert.Same(entries[1].CollectButton.gameObject, Selected);
            // Entries at index 1 and 0 reselect their own collect button.
            reselector.SetLastSelectedChild(entries[1]);
            reselector.ReselectNextMessage();
            Assert.Same(entries[1].CollectButton.gameObject, Selected);
            reselector.SetLastSelectedChild(entries[0]);
            reselector.ReselectNextMessage();
            Assert.Same(entries[0].CollectButton.gameObject, Selected);
            // Once only entry 0 remains, reselecting from it selects nothing.
            reselector.Inbox.Remove(entries[2]);
            reselector.Inbox.Remove(entries[1]);
            EventSystem.current.SetSelectedGameObject(null);
            reselector.SetLastSelectedChild(entries[0]);
            reselector.ReselectNextMessage();
            Assert.Null(Selected);
            // Going back clears the reselector's remembered child at once, and the garage is
            // current after the transition.
            screen._OnButtonClick_TransitionBack();
            Assert.False(reselector.ValidChild);
            Frames(60);
            Assert.Same(UIController.Instance.GarageScreen, UIController.Instance.Transitioner.CurrentScreen);
        }

        [Fact]
        public void NewUserPopupOpensInHangarAtEachStepShowsInputVariantAndConfirmMovesOn()
        {
            NufState(NUFManager.NUFState.MissingWeaponEntry);
            // With remote input enabled, each popup shows its remote variant and hides the phone
            // and controller variants.
            IOSControllerManager.Instance.RemoteEnabled = true;
            GameScene.Build();
            // The loop walks the enum from NameEntry through Completed in declared order. Each
            // confirm leaves the NUF at that step, and re-entering Hangar opens the next popup.
            for (NUFManager.NUFState step = NUFManager.NUFState.NameEntry; step <= NUFManager.NUFState.Completed; step++)
            {
                Frames(12);
                NUFPopupsScreen popup = Assert.IsType<NUFPopupsScreen>(PopupManager.Instance.TopPopUp);
                Assert.True(popup.RemoteNUF.activeSelf);
                Assert.False(popup.PhoneNUF.activeSelf || popup.ControllerNUF.activeSelf);
                popup.OnButtonClicked();
                Assert.Null(PopupManager.Instance.TopPopUp);
                Assert.Equal(step, NUFManager.Instance.State);
                Game.Instance.SetState(Game.GameState.Hangar);
            }
            // After the Completed step is confirmed, no further popup appears.
            Assert.Null(PopupManager.Instance.TopPopUp);
        }

        [Fact]
        public void ConflictPopupShowsSavesAndResolvesWithChosenSource()
        {
            // The server save holds level 2 and 777 coins, while the local profile is at level 5.
            GameServer.ServerSave = new ConflictedCloudSave { Level = 2, SoftCurrency = 777 };
            Profile.PlayerProfile.Experience.CurrentLevel = 5;
            Scene();
            CloudSaveManager.Instance.ShowConflictPopup();
            UICloudConflictPopup popup = PopupManager.Instance.GetPopup<UICloudConflictPopup>();
            // Only the PCubedInfo panel is shown, and its coin label holds the server's 777
            // formatted as currency.
            Assert.False(popup.CloudInfo.activeSelf);
            Assert.True(popup.PCubedInfo.activeSelf);
            Assert.Equal(777.FormatCurrency(), Get<Text>(popup.PCubedInfo.GetComponent<UIConflictedCloudSave>(), "m_softCurrency").text);
            // Picking the server only marks the choice. The conflict stays until the confirm call,
            // after which both the profile and the cloud save hold the server's values.
            popup._OnButtonClick_UseServer();
            Assert.True(CloudSaveManager.Instance.HasConflict);
            popup._OnButtonClick_ConfirmedChoice();
            Assert.False(CloudSaveManager.Instance.HasConflict);
            Assert.Equal((777, 2), (Profile.PlayerProfile.SoftCurrency.Current, Profile.PlayerProfile.Experience.CurrentLevel));
            Assert.Equal((777, 2), (GameServer.CloudSave.SoftCurrency, GameServer.CloudSave.Level));
        }

        [Fact]
        public void LeaderboardScreenShowsTopEntriesPlayerHighlightedAndTimerThenReleasesRows()
        {
            // The board ends in 51 hours and ranks top 30, me 20 and low 10. Tier 1 also gets a
            // FalconGold skin reward.
            GameServer.Leaderboard = Board(51, "top", 30, "me", 20, "low", 10);
            GameServer.Leaderboard.Tiers[0].GameRewards.Add(new GameReward(RewardType.ShipSkins, "FalconGold"));
            Profile.PlayerProfile.FenbeLio.Alias = "me";
            Scene();
            // The garage's next-tier text reads tier 1 before the leaderboard screen opens.
            Assert.Equal("Next tier: 1", UIController.Instance.GarageScreen.NextTierInfo.GetComponentInChildren<Text>().text);
            LeaderBoardScreen screen = UIController.Instance.LeaderBoardScreen;
            Assert.Same(screen, Open(UIController.Instance.GarageScreen._TransitionToLeaderboard));
            // Rows follow score order. Only the player's row uses the highlight colour, and a
            // fourth row with no entry has its name hidden.
            UITopLeaderBoardEntry[] rows = Get<UITopLeaderBoardEntry[]>(screen, "m_rows");
            Assert.Equal(("top", "low"), (rows[0].NameLabel.text, rows[2].NameLabel.text));
            // The top row sits in the tier holding the FalconGold skin and shows a uvRect y of
            // 0.2. After the board is swapped for one without it, the same row reads 0.
            Assert.Equal(0.2f, rows[0].ShipImage.uvRect.y);
            Assert.Equal((rows[1].TextHighlightColor, rows[0].TextNormalColor), (rows[1].NameLabel.color, rows[0].NameLabel.color));
            Assert.False(rows[3].NameLabel.gameObject.activeSelf);
            UITournamentTimer timer = screen.GetComponentInChildren<UITournamentTimer>();
            // A 51-hour board shows a day-count label that begins "2d 0", and the ends-in label is
            // visible.
            Assert.StartsWith("2d 0", timer.m_timeLabel.text);
            Assert.True(timer.m_endsInLabel.activeSelf);
            // Going offline hides the ends-in label within a frame.
            GameServer.Online = false;
            Frames(1);
            Assert.False(timer.m_endsInLabel.activeSelf);
            // Leaving the screen releases its rows, so the ship image's uvRect height drops to 0.
            Open(screen._OnButtonClick_TransitionBack);
            Assert.Equal(0f, rows[0].ShipImage.uvRect.height);
            GameServer.Online = true;
            // A new three-hour board is loaded by re-entering Hangar. Reopening reuses the same
            // rows, and the timer switches to a clock form beginning "02:".
            GameServer.Leaderboard = Board(3, "new", 1);
            Game.Instance.SetState(Game.GameState.Hangar);
            Frames(2);
            Open(UIController.Instance.GarageScreen._TransitionToLeaderboard);
            Assert.Equal(("new", 0f), (rows[0].NameLabel.text, rows[0].ShipImage.uvRect.y));
            Assert.StartsWith("02:", timer.m_timeLabel.text);
        }

        [Fact]
        public void BetweenZonesCountsFromPreviousZoneAndFlagsNewBestOncePerRun()
        {
            // The stored best distance of 1000 is what 1200 in this run beats.
            Profile.PlayerProfile.GameStatistics.SetGreatestDistance(1000);
            Game game = Scene();
            UIBetweenZoneDisplay display = UIController.Instance.Overlay.BetweenZoneDisplay;
            display.gameObject.SetActive(true);
            Animator animator = display.GetComponent<Animator>();
            Transform best = Get<Transform>(display, "m_bestDistanceInfo");
            Set(game.RunStatTracker, "m_accumulatedDistance", 1200);
            // Zone index 0 is shown as zone number 1, and the best-distance info starts hidden.
            display.Play(0, "ID_ZONE_TITLE", "sub");
            Assert.Equal(UILocalise.GetLocalizedString("ID_ZONE_FORMAT", 1), display.ZoneNumber.text);
            Assert.Equal("sub", display.ZoneSubtitle.text);
            Assert.False(best.gameObject.activeSelf);
            // After 90 frames NewBest is set and the distance reads 1200.
            Frames(90);
            Assert.True(animator.GetBool("NewBest"));
            Assert.Equal(1200.FormatDistanceWithMeasurement(), display.CurrentDistance.text);
            // On the next zone the label still shows 1200, the distance reached at the previous
            // zone rather than the current 1500. The best info is now visible.
            Set(game.RunStatTracker, "m_accumulatedDistance", 1500);
            display.Play(1, "ID_ZONE_TITLE", "sub");
            Assert.True(best.gameObject.activeSelf);
            Assert.Equal(1200.FormatDistanceWithMeasurement(), display.CurrentDistance.text);
            // FreshRun clears NewBest, and zone 0 of the new run counts from 0.
            game.SetState(Game.GameState.FreshRun);
            Assert.False(animator.GetBool("NewBest"));
            display.Play(0, "ID_ZONE_TITLE", "sub");
            Assert.Equal(0.FormatDistanceWithMeasurement(), display.CurrentDistance.text);
        }

        [Fact]
        public void MissionNavigationButtonsLockForQuarterSecondTakeTargetsAndNavigateToEachOther()
        {
            Scene();
            Open(UIController.Instance.GarageScreen._TransitionToNext);
            NavigationButtons nav = UIController.Instance.MissionScreen.GetComponentInChildren<NavigationButtons>();
            FRButton forward = (FRButton)nav.ForwardButton;
            Animator forwardOn = forward.transform.parent.GetComponent<Animator>();
            int clicks = 0;
            // Setting a target turns the forward button's parent animator On.
            nav.SetNextButtonTarget(() => clicks++);
            Assert.True(forwardOn.GetBool("On"));
            // For seven frames neither button is interactable and forward has no left neighbour.
            // On the eighth frame, left from forward leads to back, and up leads nowhere.
            Frames(7);
            Assert.False(forward.interactable || nav.BackwardButton.interactable);
            Assert.Null(forward.FindSelectableOnLeft());
            Frames(1);
            Assert.Same(nav.BackwardButton, forward.FindSelectableOnLeft());
            Assert.Null(forward.FindSelectableOnUp());
            // A click runs the target. After the target is cleared, clicks do nothing and On goes
            // false.
            forward.onClick.Invoke();
            Assert.Equal(1, clicks);
            nav.SetNextButtonTarget(null);
            forward.onClick.Invoke();
            Assert.Equal(1, clicks);
            Assert.False(forwardOn.GetBool("On"));
            // onSelected fires from OnSelect only once controllers are enabled.
            int selected = 0;
            forward.onSelected.AddListener(() => selected++);
            forward.OnSelect(null);
            Assert.Equal(0, selected);
            IOSControllerManager.Instance.ControllersEnabled = true;
            forward.OnSelect(null);
            Assert.Equal(1, selected);
        }

        [Fact]
        public void SettingsForceTouchToggleAndHangarTriggers()
        {
            Scene();
            Open(UIController.Instance.GarageScreen._TransitionToSettings);
            ForceTouchToggle toggle = UIController.Instance.SettingsScreen.GetComponentInChildren<ForceTouchToggle>();
            // The toggle starts on. Toggling it stores ForceTouchDisabled, hides its own on-state
            // object and hides the run screen's force-touch bar.
            Assert.Equal("3D Touch: ON", toggle.OnText[0].text);
            toggle.Toggle();
            Assert.True(Profile.PlayerProfile.GameSettings.ForceTouchDisabled);
            Assert.False(toggle.ButtonOnToggle.activeSelf);
            Assert.False(Get<GameObject>(UIController.Instance.RunScreen, "m_forceTouchBar").activeSelf);
            // The hangar's UI trigger sets the named bool on the UI controller's animator.
            HangarController.Instance.GetComponent<UIControllerTrigger>().SetBoolTrue("SkipSplash");
            Assert.True(UIController.Instance.Animator.GetBool("SkipSplash"));
            // A shake of 0.5 leaves the run camera with a shake time of 1 and an intensity of 0.5.
            HangarController.Instance.GetComponent<GameEventTrigger>()._Camera_Shake(0.5f);
            RunCamera camera = Game.Instance.RunCamera;
            Assert.Equal((1f, 0.5f), (Get<float>(camera, "m_shakeTime"), Get<float>(camera, "m_shakeIntensity")));
        }

        [Fact]
        public void AchievementsNeedSignIn()
        {
            Scene();
            // The first call, made before Social is available, shows nothing, so the count is 1
            // after the second call.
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
            // After two resets exactly one notification is scheduled, for the next UTC midnight.
            Assert.Equal(DateTime.UtcNow.Date.AddDays(1), Assert.Single(DeviceNotifications.Scheduled).FireDate);
        }
    }
}
