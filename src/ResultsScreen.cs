/*
 * Shows a finished run's distance and best, awards its experience and saves the profile, animates
 * the HUD experience bar from the values held before the award, and lists the rewards of the next
 * level. Continue sends the game back to the hangar by way of the interstitial screen.
 */
using Profile;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End of a run: shows the distance and the best, turns the distance into experience that fills the HUD's bar
/// along with the next level's reward, and leads back to the garage through the interstitial screen.
/// </summary>
public class ResultsScreen : UIScreen
{
    [SerializeField] private Text m_distanceText = null;
    [SerializeField] private Text m_bestDistanceText = null;
    [SerializeField] private UIResultsRewardGroup m_nextLevelRewards = null;
    [SerializeField] private float m_experienceDuration = 2f;

    public override void OnBeginTransitionIn()
    {
        base.OnBeginTransitionIn();

        RunStatTracker stats = Game.Instance.RunStatTracker;
        m_distanceText.text = Utilities.FormatDistanceWithMeasurement(stats.DistanceTravelled);
        // The best is the larger of the greatest distance stored when the playthrough began and
        // this playthrough's own best.
        m_bestDistanceText.text = Utilities.FormatDistanceWithMeasurement(Mathf.Max(stats.GreatestDistance, stats.BestDistanceThisPlayThrough));

        // These are read before AddExperience, which changes them, so the bar can start from the
        // old state.
        int startLevel = PlayerProfile.Experience.CurrentLevel;
        int startExperience = PlayerProfile.Experience.Experience;
        int earned = stats.ExperienceEarned;
        LevelUpManager.Instance.AddExperience(earned);
        PlayerProfile.Save();
        if (earned > 0)
        {
            ExperienceBar bar = UIController.Instance.HUD.ExperienceBar;
            // For example, starting at level 3 and ending at level 5 passes 2 as the levels
            // gained.
            bar.InitialiseAnimation(startLevel, startExperience, earned, PlayerProfile.Experience.CurrentLevel - startLevel, m_experienceDuration);
            bar.Play();
        }
        // These are the rewards of the level after the one now reached.
        m_nextLevelRewards.Initialise(LevelUpManager.Instance.GetRewardsFromLevel(PlayerProfile.Experience.CurrentLevel + 1));

        if (GameEventManager.Instance.EnteredResultsScreen != null)
        {
            GameEventManager.Instance.EnteredResultsScreen();
        }
    }

    public void _OnButtonClick_Continue()
    {
        HangarController.Instance.EnterHangar();
        Game.Instance.SetState(Game.GameState.Hangar);
        UIController.Transitioner.Transition(UITransitioner.TransitionType.Immediate, this, UIController.InterstitialAdScreen);
    }
}
