/*
 * Shows up to three summaries of a conflicting save (local, PCubed and cloud), lets the player
 * pick one, asks them to confirm, and then passes the chosen source to CloudSaveManager.
 * UpdateInfo must run first: it builds the local summary, stores the two remote ones and opens the
 * conflict panel. Each Use button records a source in m_resolveWithLocation and swaps to the
 * confirmation panel, which shows that source's summary. Going back swaps the panels again, and
 * confirming sends the recorded source on.
 */
using MelriLor.Core;
using MelriLor.PCubed;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup for showing cloud conflict information.
/// </summary>
public class UICloudConflictPopup : UIPopup
{
    public GameObject ConflictObj;
    public GameObject ConfirmationObj;
    public GameObject ConfirmationButton;
    public GameObject LocalInfo;
    public GameObject PCubedInfo;
    public GameObject CloudInfo;

    public GameObject ConfirmationInfo;

    public string LevelKey = "ID_LEVEL";
    private ConflictedCloudSave m_pcubedData;
    private ConflictedCloudSave m_cloudData;
    private ConflictedCloudSave m_localData;
    /// <summary>
    /// Set only by the three Use buttons and read when confirming; until a button is pressed it
    /// holds the enum's zero value.
    /// </summary>
    private CloudSaveDataSource m_resolveWithLocation;

    /// <summary>
    /// Updates the info displayed.
    /// </summary>
    public void UpdateInfo(ConflictedCloudSave pcubedSave, ConflictedCloudSave cloudSave)
    {
        m_localData = CloudSaveHelper.GenerateClientConflictInfo();
        m_pcubedData = pcubedSave;
        m_cloudData = cloudSave;
        ShowConflictInformation();
    }

    public void ShowConflictInformation()
    {
        UpdateConflictInfo();
        SetActive(ConfirmationObj, false);
        SetActive(ConflictObj, true);
        SelectDefaultObject();

    }

    public void UpdateConflictInfo()
    {
        if (LocalInfo != null)
        {
            UIConflictedCloudSave localboxDisplay = LocalInfo.GetComponent<UIConflictedCloudSave>();
            localboxDisplay.UpdateText(m_localData);
        }
        
        // A null remote save hides its box, so only sources that supplied a save are offered; the
        // local box is always filled when it is assigned.
        if (PCubedInfo != null)
        {
            if (m_pcubedData == null)
            {
                PCubedInfo.SetActive(false);
            }
            else
            {
                PCubedInfo.SetActive(true);
                UIConflictedCloudSave pcubedDisplay = PCubedInfo.GetComponent<UIConflictedCloudSave>();
                pcubedDisplay.UpdateText(m_pcubedData);
            }
            
        }
        
        if (CloudInfo != null)
        {
            if (m_cloudData == null)
            {
                CloudInfo.SetActive(false);
            }
            else
            {
                CloudInfo.SetActive(true);
                UIConflictedCloudSave cloudDisplay = CloudInfo.GetComponent<UIConflictedCloudSave>();
                cloudDisplay.UpdateText(m_cloudData);
            }

        }
        
    }

    public void ShowConfirmInformation()
    {
        if (ConfirmationButton != null)
        {
            SetSelected(ConfirmationButton);
        }
        ConflictedCloudSave data = null;
        switch(m_resolveWithLocation)
        {
            case(CloudSaveDataSource.Client):
            data = m_localData;
            break;

            case(CloudSaveDataSource.PCubed):
            data = m_pcubedData;
            break;

            case(CloudSaveDataSource.Cloud):
            data = m_cloudData;
            break;

            // Any other source falls back to the local summary, so the confirmation box never
            // shows a stale earlier choice.
            default:
            data = m_localData;
            break;
        }

        if (ConfirmationInfo != null)
        {
            UIConflictedCloudSave displayInfo = ConfirmationInfo.GetComponent<UIConflictedCloudSave>();
            displayInfo.UpdateText(data);
        }

        SetActive(ConflictObj, false);
        SetActive(ConfirmationObj, true);
    }

    public void _OnButtonClick_UseLocal()
    {
        m_resolveWithLocation = CloudSaveDataSource.Client;
        ShowConfirmInformation();
    }   
    
    public void _OnButtonClick_UseServer()
    {
        m_resolveWithLocation = CloudSaveDataSource.PCubed;
        ShowConfirmInformation();
    }

    public void _OnButtonClick_UseCloud()
    {
        m_resolveWithLocation = CloudSaveDataSource.Cloud;
        ShowConfirmInformation();
    }

    public void _OnButtonClick_GoBackToConflict()
    {
        ShowConflictInformation();
    }

    /// <summary>
    /// Only the recorded source is handed over; this handler does not close the popup itself.
    /// </summary>
    public void _OnButtonClick_ConfirmedChoice()
    {
        Singleton<CloudSaveManager>.Instance.ResolveConflictWith(m_resolveWithLocation);
    }

    /// <summary>
    /// These helpers skip unassigned inspector references instead of throwing.
    /// </summary>
    private static void SetActive(GameObject obj, bool active)
    {
        if (obj != null)
        {
            obj.SetActive(active);
        }
    }

    private static void SetText(Text obj, string text)
    {
        if (obj != null)
        {
            obj.text = text;
        }
    }


}
