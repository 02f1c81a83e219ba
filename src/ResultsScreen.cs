using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End of a run: shows the distance and the best, and leads back to the garage.
/// </summary>
public class ResultsScreen : UIScreen
{
    [SerializeField] private Text m_distanceText = null;
    [SerializeField] private Text m_bestDistanceText = null;

    public override void OnBeginTransitionIn()
    {
        base.OnBeginTransitionIn();

        RunStatTracker stats = Game.Instance.RunStatTracker;
        m_distanceText.text = Utilities.FormatDistanceWithMeasurement(stats.DistanceTravelled);
        m_bestDistanceText.text = Utilities.FormatDistanceWithMeasurement(Mathf.Max(stats.GreatestDistance, stats.BestDistanceThisPlayThrough));

        if (GameEventManager.Instance.EnteredResultsScreen != null)
        {
            GameEventManager.Instance.EnteredResultsScreen();
        }
    }

    public void _OnButtonClick_Continue()
    {
        HangarController.Instance.EnterHangar();
        Game.Instance.SetState(Game.GameState.Hangar);
        UIController.Transitioner.Transition(UITransitioner.TransitionType.Immediate, this, UIController.GarageScreen);
    }
}
