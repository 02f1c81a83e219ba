/// <summary>A garage sub-screen; back returns to the garage.</summary>
public class SkinsScreen : UIScreen
{
    protected override void Awake()
    {
        base.Awake();
        InitialiseButtonSFX();
    }

    public void _OnButtonClick_TransitionBack()
    {
        // Clears the stored previous selection and returns the hangar to its view before the
        // backward transition from this screen to the garage screen.
        UIController.Instance.SetPreviousSelection(null);
        HangarController.Instance.EnterHangar();
        UIController.Transitioner.Transition(UITransitioner.TransitionType.Backward, this, UIController.GarageScreen);
    }
}
