using System;
using System.Collections.Generic;
using UnityEngine;
using MelriLor.Core;
using MelriLor.FenbeLio;
using MelriLor.PCubed;

/// <summary>
/// Opens and closes the popups that the UI holds, over the current screen, and keeps them stacked.
/// </summary>
public class PopupManager : MelriLor.Core.Singleton<PopupManager>
{
    [SerializeField] private float m_transitionTime = 0.3f;

    private readonly List<UIPopup> m_openPopups = new List<UIPopup>();
    private UIPopup m_transitioning;
    private bool m_opening;
    private UIScreen m_nextScreen;
    private float m_timeLeft;

    public UIPopup TopPopUp
    {
        get { return m_openPopups.Count > 0 ? m_openPopups[m_openPopups.Count - 1] : null; }
    }

    /// <summary>
    /// The screen the popups sit over.
    /// </summary>
    public UIScreen CurrentUIScreen
    {
        get { return UIController.Instance.Transitioner.CurrentScreen; }
    }

    public bool IsTransitioning
    {
        get { return m_transitioning != null; }
    }

    /// <summary>
    /// Opens the popup of type T on top; closeCurrent first closes the popup on top at once, else it is hidden
    /// and shown again when the popups over it close.
    /// </summary>
    public void OpenPopup<T>(bool closeCurrent) where T : UIPopup
    {
        T popup = GetPopup<T>();
        if (popup == null)
        {
            Log.Error("PopupManager | no popup of type " + typeof(T));
            return;
        }

        FinishTransition();
        if (TopPopUp != null && TopPopUp != popup)
        {
            UIPopup current = TopPopUp;
            if (closeCurrent)
            {
                m_openPopups.Remove(current);
            }
            current.OnBeginTransitionOut();
            current.OnTransitionOutFinished();
        }

        m_openPopups.Remove(popup);
        m_openPopups.Add(popup);
        popup.OnBeginTransitionIn();
        BeginTransition(popup, true, null);
    }

    /// <summary>
    /// Finds the popup of type T among the UI's popups, inactive ones included.
    /// </summary>
    public T GetPopup<T>() where T : UIPopup
    {
        UIController controller = UIController.Instance;
        if (controller == null)
        {
            return null;
        }
        foreach (UIPopup popup in controller.GetComponentsInChildren<UIPopup>(true))
        {
            if (popup is T)
            {
                return (T)popup;
            }
        }
        return null;
    }

    /// <summary>
    /// Closes the top popup, then moves on to nextScreen when one is given.
    /// </summary>
    public void ClosePopup(UIScreen nextScreen)
    {
        FinishTransition();
        UIPopup popup = TopPopUp;
        if (popup != null)
        {
            Close(popup, nextScreen);
        }
    }

    public void ClosePopup<T>(UIScreen nextScreen = null) where T : UIPopup
    {
        FinishTransition();
        UIPopup popup = m_openPopups.Find(p => p is T);
        if (popup != null)
        {
            Close(popup, nextScreen);
        }
    }

    public void ShowError(PCubedErrorType error, Action onClose = null)
    {
        ErrorTypes.FRError frError = ErrorTypes.FRErrors[error];
        ShowError(frError.ErrorCode, frError.MessageToUser, onClose);
    }

    public void ShowError(Error error, Action onClose = null)
    {
        ShowError(error.ToString(), UILocalise.GetLocalizedString(error.ToString()), onClose);
    }

    public void ShowError(FenbeLioErrorType error, Action onClose)
    {
        ShowError(error.ToString(), UILocalise.GetLocalizedString(error.ToString()), onClose);
    }

    private void ShowError(string code, string message, Action onClose)
    {
        ErrorPopup popup = GetPopup<ErrorPopup>();
        if (popup != null)
        {
            popup.SetErrorInfo(code, message, onClose);
        }
        // An error replaces a loading popup that waited for the failed request.
        OpenPopup<ErrorPopup>(TopPopUp is LoadingPopup);
    }

    private void Close(UIPopup popup, UIScreen nextScreen)
    {
        m_openPopups.Remove(popup);
        popup.OnBeginTransitionOut();
        BeginTransition(popup, false, nextScreen);
    }

    private void BeginTransition(UIPopup popup, bool opening, UIScreen nextScreen)
    {
        m_transitioning = popup;
        m_opening = opening;
        m_nextScreen = nextScreen;
        m_timeLeft = m_transitionTime;
    }

    void Update()
    {
        if (IsTransitioning)
        {
            m_timeLeft -= Time.unscaledDeltaTime;
            if (m_timeLeft <= 0f)
            {
                FinishTransition();
            }
        }
    }

    private void FinishTransition()
    {
        UIPopup popup = m_transitioning;
        if (popup == null)
        {
            return;
        }
        m_transitioning = null;

        if (m_opening)
        {
            popup.OnTransitionInFinished();
            return;
        }

        popup.OnTransitionOutFinished();
        if (TopPopUp != null && !TopPopUp.gameObject.activeSelf)
        {
            TopPopUp.OnBeginTransitionIn();
            TopPopUp.OnTransitionInFinished();
        }
        if (m_nextScreen != null)
        {
            UIController.Instance.Transitioner.Transition(UITransitioner.TransitionType.Immediate, CurrentUIScreen, m_nextScreen);
        }
    }
}
