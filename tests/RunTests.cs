using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelriLor.Analytics;
using Profile;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A run, from the garage to the crash and back, on the scene as the start builds it.
    /// </summary>
    public class RunTests : TestScene
    {
        private readonly Game m_game;

        public RunTests()
        {
            Analytics.SentEvents.Clear();
            GameServer.Reset();
            ClearServices();
            m_game = GameScene.Build();
            Frames(5);
        }

        public override void Dispose()
        {
            ClearServices();
            base.Dispose();
        }

        /// <summary>As in a fresh process, no cloud service is left from another test.</summary>
        private static void ClearServices()
        {
            // Clearing the static service manager field removes any service another test left
            // behind.
            typeof(MelriLor.Core.CoreObjectManager).GetField("s_serviceManager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        private static UIScreen Current { get { return UIController.Instance.Transitioner.CurrentScreen; } }

        /// <summary>
        /// Gives up after max frames and fails, so a state that never arrives cannot hang the test.
        /// </summary>
        private static void FramesUntil(Func<bool> done, int max = 600)
        {
            for (int i = 0; i < max && !done(); i++)
            {
                Frames(1);
            }
            Assert.True(done());
        }

        /// <summary>What step 1 of the flow sets up in the garage.</summary>
        private string Garage()
        {
            // A snapshot of the garage as one string, so that after a run the whole garage can be
            // compared in one assertion.
            Component[] runObjects = { m_game.RunCamera, m_game.LevelGenerator, m_game.Pursuer, m_game.MarkerManager, UIController.Instance.RunScreen, UIController.Instance.ResultsScreen };
            return string.Join("|", m_game.State, Current.GetType().Name, UIController.Instance.GarageScreen.gameObject.activeSelf,
                Get<int>(AudioManager.Instance.MusicGroup, "m_subTrack"), Get<bool>(m_game.LightingSelector, "m_isInHangar"),
                string.Join(",", Get<IDictionary>(AudioManager.Instance, "m_managed").Keys.Cast<string>().Where(k => k.EndsWith("Loop")).OrderBy(k => k)),
                HangarController.Instance.Camera.gameObject.activeSelf, HangarController.Instance.Animator.GetCurrentAnimatorStateInfo(0).IsName("Hangar"),
                runObjects.Count(c => c.gameObject.activeSelf), m_game.Ship.transform.position);
        }

        private void StartRun()
        {
            HangarController.Instance.StartRun();
            FramesUntil(() => m_game.State == Game.GameState.Run);
            Frames(30);
        }

        private void Crash(int gameCount)
        {
            // The crash raises GameCount by one, and from the second game on it opens the retry
            // popup instead of the results.
            PlayerProfile.GameStatistics.GameCount = gameCount;
            EngineHost.SendCollision(GameObject.FindGameObjectWithTag("PlayerCollider").GetComponent<Collider>(), new Collision());
            Frames(120);
        }

        private void BackToGarage()
        {
            // The retry popup must be dismissed before the results screen is reached.
            if (PopupManager.Instance.TopPopUp is RetryScreen)
            {
                ((RetryScreen)PopupManager.Instance.TopPopUp)._OnButtonClick_TransitionToResults();
                Frames(15);
            }
            Assert.IsType<ResultsScreen>(Current);
            UIController.Instance.ResultsScreen._OnButtonClick_Continue();
        }

        [Fact]
        public void AGarageRunCrashesToTheResultsAndFromTheSecondGameToTheRetryPopup()
        {
            string garage = Garage();
            Assert.Equal("Hangar|GarageScreen|True|1|True|SFX/UI/HarddriveLoop,SFX/UI/IndustrialMachineLoop|True|True|0|" + Vector3.zero, garage);
            Assert.Contains(Analytics.SentEvents, e => e.Name == "GameStart");

            PerkManager.Instance.AwardPerk("ExperienceBoost", 1);
            HangarController.Instance.StartRun();
            Assert.Equal(Game.GameState.InitialisingRun, m_game.State);
            Assert.IsType<RunScreen>(Current);
            Assert.False(UIController.Instance.GarageScreen.gameObject.activeSelf);
            Assert.True(m_game.RunCamera.gameObject.activeSelf && m_game.LevelGenerator.gameObject.activeSelf && m_game.Pursuer.gameObject.activeSelf && m_game.MarkerManager.gameObject.activeSelf);
            Assert.True(Get<bool>(LevelLoadController.Instance, "m_isLoading") && !Get<bool>(m_game.LightingSelector, "m_isInHangar"));
            // "Game Start" is a separate event from the "GameStart" sent in the garage.
            AnalyticEvent start = Analytics.SentEvents.Last(e => e.Name == "Game Start");
            Assert.Equal(1, start.Values["RunNumber"]);
            Assert.Equal("standard", start.Values["GameMode"]);

            FramesUntil(() => m_game.State == Game.GameState.Run);
            int distance = m_game.RunStatTracker.DistanceTravelled;
            Frames(10);
            Assert.True(m_game.RunStatTracker.DistanceTravelled > distance);
            Assert.True(Get<GameObject>(UIController.Instance.RunScreen, "m_pauseButton").activeSelf);

            // Setting Crash directly also raises GameCount, from 0 to 1.
            m_game.SetState(Game.GameState.Crash);
            Assert.Equal(1, PlayerProfile.GameStatistics.GameCount);
            Assert.Equal(3, Get<int>(AudioManager.Instance.MusicGroup, "m_subTrack"));
            Assert.False(Get<bool>(m_game.Pursuer, "m_isFiring"));
            Assert.False(UIController.Instance.Overlay.transform.GetChild(0).gameObject.activeSelf);
            Assert.True(Get<Animator>(m_game.RunCamera, "m_animator").GetCurrentAnimatorStateInfo(0).IsName("DeathCamera"));
            Frames(110);
            Assert.IsType<ResultsScreen>(Current);
            // With the ExperienceBoost perk the factor is 1.25, and the division is in whole
            // numbers: a distance of 250 gives 2 * 1.25 = 2.5, rounded up to 3.
            Assert.True(PlayerProfile.Experience.Experience == Mathf.CeilToInt(m_game.RunStatTracker.DistanceTravelled / 100 * 1.25f) && Get<bool>(UIController.Instance.HUD.ExperienceBar, "m_update"));
            Assert.NotNull(UIController.Instance.ResultsScreen.GetComponentInChildren<UIRewardIcon>());
            // There is no level 11, so there are no rewards and every icon is cleared.
            Get<UIResultsRewardGroup>(UIController.Instance.ResultsScreen, "m_nextLevelRewards").Initialise(LevelUpManager.Instance.GetRewardsFromLevel(11));   // at the top level
            Frames(1);
            Assert.Null(UIController.Instance.ResultsScreen.GetComponentInChildren<UIRewardIcon>());

            BackToGarage();
            Assert.Equal(garage, Garage());

            StartRun();
            Crash(1);
            Assert.Equal(2, PlayerProfile.GameStatistics.GameCount);
            Assert.IsType<RetryScreen>(PopupManager.Instance.TopPopUp);
        }

        [Fact]
        public void ARunThatEarnsNoExperienceLeavesTheBarSettledAndSilentAndTheBarEndsAnEmptyAnimationAndFillsToAnExactLevelUp()
        {
            HangarController.Instance.StartRun();
            FramesUntil(() => m_game.State == Game.GameState.Run);
            Crash(0);
            // This run earns no experience, so the bar must not start animating or leave the
            // counting sound on.
            Assert.Equal(0, m_game.RunStatTracker.ExperienceEarned);
            BackToGarage();
            Frames(300);
            ExperienceBar bar = UIController.Instance.HUD.ExperienceBar;
            Assert.False(Get<bool>(bar, "m_update") || Get<bool>(bar, "m_waitingForAnim"));
            Assert.DoesNotContain(FRAudioLibrary.Instance.ExperienceCounting, Get<IDictionary>(AudioManager.Instance, "m_managed").Keys.Cast<string>());

            // An animation with nothing earned must end by itself.
            bar.InitialiseAnimation(1, 0, 0, 0, 1f);
            bar.Play(false);
            Frames(60);
            Assert.False(Get<bool>(bar, "m_update"));
            int needed = LevelUpManager.Instance.GetExperienceRequiredForLevel(2);
            // 10 short of level 2, so the single segment runs from 1 - 10 / needed up to exactly
            // 1.
            bar.InitialiseAnimation(1, needed - 10, 10, 1, 1f);
            ExperienceBar.ExperienceEarnedSegment segment = Get<List<ExperienceBar.ExperienceEarnedSegment>>(bar, "m_experienceEarned")[0];
            Assert.Equal((1f - 10f / needed, 1f), (segment.Start, segment.End));
        }

        [Fact]
        public void TheCrashMovesOnAfterItsDelayOrAtOnceOnAPress()
        {
            StartRun();
            m_game.SetState(Game.GameState.Crash);
            // The crash delay lies between 100 and 106 frames.
            Frames(100);
            Assert.IsType<RunScreen>(Current);
            Frames(6);
            Assert.IsType<ResultsScreen>(Current);

            foreach (KeyCode press in new[] { KeyCode.Mouse0, KeyCode.Mouse1 })
            {
                BackToGarage();
                StartRun();
                // A GameCount of 0 keeps the next crash on the results path, not the retry popup.
                PlayerProfile.GameStatistics.GameCount = 0;
                m_game.SetState(Game.GameState.Crash);
                Frames(2);
                Assert.IsType<RunScreen>(Current);
                // Either mouse button skips the rest of the delay.
                EngineHost.SetKey(press, true);
                Frames(1);
                EngineHost.SetKey(press, false);
                Assert.IsType<ResultsScreen>(Current);
            }
        }

        [Fact]
        public void APaidRetryCarriesOnTheLoadedLevelAndItsCrashGoesToTheResults()
        {
            bool retryRaised = false;
            GameEventManager.Instance.RunRetry += () => retryRaised = true;
            List<string> log = new List<string>();
            EngineHost.LogMessage += log.Add;
            StartRun();
            FramesUntil(() => m_game.LevelGenerator.CurrentSection == 2, 1200);
            Assert.Equal("ZONE 2", UIController.Instance.Overlay.BetweenZoneDisplay.ZoneNumber.text);
            Assert.DoesNotContain(log, m => m.StartsWith("Error"));
            Crash(2);
            RetryScreen retry = Assert.IsType<RetryScreen>(PopupManager.Instance.TopPopUp);
            int distance = m_game.RunStatTracker.DistanceTravelled;
            // With 7 gems the retry costs 5 and leaves 2.
            PlayerProfile.HardCurrency.Increase(7, ProfileCurrency.ChangeType.Awarded, true);

            retry._OnButtonClick_RestartRun();
            FramesUntil(() => m_game.State != Game.GameState.Crash, 30);
            Assert.Equal(2, PlayerProfile.HardCurrency.Current);
            Assert.True(m_game.RunStatTracker.IsRetry);
            Assert.True(retryRaised);
            // The retried run skips one section and keeps the loaded level instead of reloading
            // it.
            Assert.Equal(1, m_game.LevelGenerator.SectionsToSkip);
            Assert.False(Get<bool>(LevelLoadController.Instance, "m_isLoading"));
            FramesUntil(() => m_game.State == Game.GameState.Run);
            Frames(10);
            Assert.True(m_game.RunStatTracker.DistanceTravelled > distance);

            // A crash after a retry goes straight to the results, whatever the game count.
            Crash(5);
            Assert.Null(PopupManager.Instance.TopPopUp);
            Assert.IsType<ResultsScreen>(Current);
        }

        [Fact]
        public void ARetryThatCannotBeAffordedOpensTheStoreAndItsBackButtonCancels()
        {
            StartRun();
            Crash(3);
            RetryScreen retry = Assert.IsType<RetryScreen>(PopupManager.Instance.TopPopUp);

            retry._OnButtonClick_RestartRun();
            Frames(15);
            StorePopup store = Assert.IsType<StorePopup>(PopupManager.Instance.TopPopUp);
            // Backing out of the store cancels the retry: the purchase flow ends, nothing is
            // charged and the game stays in Crash.
            store._OnButtonClick_Back();
            Frames(15);

            Assert.False(PurchaseManager.Instance.IsInPurchaseFlow);
            Assert.False(m_game.RunStatTracker.IsRetry);
            Assert.Equal(Game.GameState.Crash, m_game.State);
            Assert.Equal(0, PlayerProfile.HardCurrency.Current);
            BackToGarage();
            StartRun();
            Crash(3);
            Assert.False(Get<Animator>(retry, "m_animator").GetBool("Fast"));
        }

        [Fact]
        public void TheRetryScreenTabFollowsTheRunAgainstTheBest()
        {
            int Tab(int best)
            {
                PlayerProfile.GameStatistics.SetGreatestDistance(best);
                StartRun();
                Crash(4);
                RetryScreen retry = Assert.IsType<RetryScreen>(PopupManager.Instance.TopPopUp);
                int tab = Get<Animator>(retry, "m_animator").GetInteger("ResultType");
                Frames(90);
                Assert.Equal(m_game.RunStatTracker.DistanceTravelled.FormatDistanceWithMeasurement(), Get<UnityEngine.UI.Text>(retry, "m_distanceTravelledText").text);
                BackToGarage();
                return tab;
            }

            // The expected retry tab for each best distance. Each call plays a full run with its
            // own crash.
            Assert.Equal(0, Tab(0));
            Assert.Equal(3, Tab(1));
            Assert.Equal(2, Tab(5000));
            Assert.Equal(1, Tab(100000));
        }

        [Fact]
        public void AReplayIsUploadedOnlyWhenThePlaythroughBeatsTheGreatestDistance()
        {
            GhostManager ghosts = Make<GhostManager>("GhostManager");
            Set(m_game, "m_ghostManager", ghosts);
            // The reference is kept, so replays uploaded later show up in this list.
            List<List<Vector3>> uploaded = GameServer.Replays;

            PlayerProfile.GameStatistics.SetGreatestDistance(100000);
            StartRun();
            Assert.False(m_game.Pursuer.gameObject.activeSelf);
            Crash(0);
            // The replay is saved locally even when it is not uploaded.
            Assert.Single(Get<List<List<Vector3>>>(ghosts, "m_savedReplays"));
            Assert.Empty(uploaded);

            BackToGarage();
            PlayerProfile.GameStatistics.SetGreatestDistance(0);
            // Offline, nothing is uploaded even when the run beats the best distance.
            GameServer.Online = false;
            StartRun();
            Crash(0);
            Assert.Empty(uploaded);

            BackToGarage();
            GameServer.Online = true;
            PlayerProfile.GameStatistics.SetGreatestDistance(0);
            StartRun();
            Crash(0);
            Assert.Single(uploaded);
            Assert.NotEmpty(uploaded[0]);
        }
    }
}
