using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows an error's code and message; closing it calls back whoever showed it.
/// </summary>
public class ErrorPopup : UIPopup
{
    [SerializeField]
    private Text m_errorCodeLabel;

    [SerializeField]
    private Text m_messageLabel;

    private Action m_onClose;

    public void SetErrorInfo(string errorCode, string message, Action onClose)
    {
        m_errorCodeLabel.text = errorCode;
        m_messageLabel.text = message;
        m_onClose = onClose;
    }

    public override void OnTransitionOutFinished()
    {
        base.OnTransitionOutFinished();
        Action onClose = m_onClose;
        m_onClose = null;
        if (onClose != null)
        {
            onClose();
        }
    }

    /// <summary>
    /// Triggered by a button.
    /// </summary>
    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup<ErrorPopup>();
    }
}
