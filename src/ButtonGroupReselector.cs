// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ButtonGroupReselector : MonoBehaviour
{
    protected int m_lastSelectedChild;
    public bool ValidChild { get; set; }
    public void ResetSelected() { throw new System.NotImplementedException(); }
    public virtual void ReselectNextMessage() { throw new System.NotImplementedException(); }
    protected virtual void SelectNextButton() { throw new System.NotImplementedException(); }
}
