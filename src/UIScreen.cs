/*
 * Base class for UI screens that decides which control gets focus when a screen opens. On enable,
 * GetDefaultSelected picks a one-shot queued item, then the remembered previous selection, then
 * the first active entry of the default list, and SetSelected hands it to the EventSystem. When
 * the pointer is not over a UI object and controllers are enabled, Update selects the item again
 * after a quarter second and fires its Highlighted animation. Transition callbacks activate and
 * deactivate the screen object, and helpers add or remove a shared click sound on all child
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using MelriLor.Core;

public class UIScreen : MonoBehaviour
{
    public const string ButtonSFX = "SFX/UI/Button";
    /// <summary>
    /// Seconds after SetSelected before the delayed reselect runs in Update.
    /// </summary>
    protected const float SelectAfterTime = 0.25f;

    public GameObject PreviousSelection { get; set; }
    /// <summary>
    /// Item waiting for the delayed reselect; null when none is pending.
    /// </summary>
    protected GameObject m_itemToSelect;
    /// <summary>
    /// Consumed and cleared by the next GetDefaultSelected call, so it applies once.
    /// </summary>
    protected GameObject m_nextQueuedItem;
    protected float m_timeElapsed;
    [SerializeField]
    protected List<GameObject> m_defaultSelected;

    protected UIController m_controller;

    private bool m_playCustomAnimation = true;

    public GameObject GetDefaultSelected()
    {
        if (m_nextQueuedItem != null)
        {
            GameObject queuedItem = m_nextQueuedItem;
            m_nextQueuedItem = null;
            return queuedItem;
        }

        // Any component deriving from Selectable qualifies; an inactive previous selection falls
        // through to the default list.
        if(PreviousSelection != null && PreviousSelection.activeInHierarchy)
        {
            MonoBehaviour[] components = PreviousSelection.GetComponents<MonoBehaviour>();
            foreach(MonoBehaviour component in components)
            {
                if(component is Selectable)
                {
                    return component.gameObject;
                }
            }
        }

        // List order is priority: the first active entry carrying a Selectable wins.
        foreach(GameObject go in m_defaultSelected)
        {
            if(go != null && go.activeInHierarchy)
            {
                MonoBehaviour[] components = go.GetComponents<MonoBehaviour>();
                foreach(MonoBehaviour component in components)
                {
                    if(component is Selectable)
                    {
                        return component.gameObject;
                    }
                }
            }
        }

		// With nothing found, SelectDefaultObject leaves the current selection as it is.
		return null;
	}

    protected UIController UIController { get { return m_controller; } }

    public bool PlayCustomAnimation
    {
        set
        {
            m_playCustomAnimation = value;
        }
        get
        {
            return m_playCustomAnimation;
        }
    }

    protected virtual void Awake()
    {
        // The controller is cached only here, so a subclass overriding Awake has to call the base
        // for UIController to be set.
        m_controller = global::UIController.Instance;
	}

    public void _SetMainFlowTrigger(string trigger)
    {
        m_controller.SetTrigger(trigger);
    }

    protected virtual void OnEnable()
    {
        SelectDefaultObject();
	}

    public virtual void OnBeginTransitionIn()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnTransitionInFinished()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnBeginTransitionOut()
    {

    }

    public virtual void OnTransitionOutFinished()
    {
        gameObject.SetActive(false);
    }

    public void QueueNextDefaultObject(GameObject gameObject)
    {
        if(gameObject != null && gameObject.GetComponent<Selectable>() != null)
            m_nextQueuedItem = gameObject;
    }

    protected virtual void SelectDefaultObject()
    {
        GameObject defaultSelected = GetDefaultSelected();

        if(defaultSelected)
            SetSelected(defaultSelected);
    }

    public void SetSelected(GameObject go)
    {
        // Clearing first makes the EventSystem send deselect and select events even when go is
        // already selected.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(go);

        // Pointer users and setups without controllers get only the immediate selection, with no
        // delayed reselect.
        if (EventSystem.current.IsPointerOverGameObject())
            return;

        if (!Singleton<IOSControllerManager>.Instance.ControllersEnabled)
            return;

        m_itemToSelect = go;
        m_timeElapsed = 0f;
    }

    protected virtual void Update()
    {
        if (m_itemToSelect != null)
        {
            SelectDefaultItemAfterTime();
        }
    }

    private void SelectDefaultItemAfterTime()
    {
        if (!gameObject.activeInHierarchy)
            return;

        if (m_timeElapsed < SelectAfterTime)
        {
            m_timeElapsed += Time.deltaTime;
            // Runs on the first frame that brings the total to 0.25 s or past it, e.g. 0.24 + 0.016
            // = 0.256.
            if(m_timeElapsed >= SelectAfterTime)
            {
                EventSystem.current.SetSelectedGameObject(m_itemToSelect);

                // Setting the trigger and playing the state forces the highlight look even though
                // no pointer hovered the item.
                Animator anim = m_itemToSelect.GetComponent<Animator>();
                if(anim != null)
                {
                    anim.SetTrigger("Highlighted");
                    anim.Play("Highlighted");
                }

                m_itemToSelect = null;
            }
        }
    }

    /// <summary>
    /// Saves the current selection so GetDefaultSelected can return to it when the screen is
    /// enabled again.
    /// </summary>
    protected void SetPreviousSelection()
    {
        PreviousSelection = EventSystem.current.currentSelectedGameObject;
    }

    protected void InitialiseButtonSFX()
    {
        Button[] buttons = GetComponentsInChildren<Button>(true);
        foreach(Button button in buttons)
        {
            button.onClick.AddListener(PlayButtonSFX);
        }
    }

    /// <summary>
    /// Removes the listener InitialiseButtonSFX added; calling InitialiseButtonSFX twice without
    /// this would play the sound twice per click.
    /// </summary>
    protected void RemoveButtonSFX()
    {
        Button[] buttons = GetComponentsInChildren<Button>(true);
        foreach (Button button in buttons)
        {
            button.onClick.RemoveListener(PlayButtonSFX);
        }
    }

    protected void PlayButtonSFX()
    {
        Singleton<AudioManager>.Instance.PlayManagedSFX(ButtonSFX, false);
    }
}
