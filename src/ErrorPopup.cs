// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ErrorPopup : UIPopup
{
    public void SetErrorInfo(string errorCode, string message, Action onClose) { throw new System.NotImplementedException(); }
}
