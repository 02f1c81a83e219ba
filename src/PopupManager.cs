// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Audio;
using Data;
using MelriLor.Advertising;
using MelriLor.Analytics;
using MelriLor.Core;
using MelriLor.FenbeLio;
using MelriLor.FenbeLio.Services;
using MelriLor.PCubed;
using MelriLor.PCubed.Services;
using MelriLor.Social;
using MelriLor.Store;
using Profile;
using RemoteConfig;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Audio;
using FRPCubed.Models;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class PopupManager : MelriLor.Core.Singleton<PopupManager>
{
    public UIPopup TopPopUp { get; set; }
    public UIScreen CurrentUIScreen { get; set; }
    public bool IsTransitioning { get; set; }
    public void OpenPopup<T>(bool param) where T : UIPopup { throw new System.NotImplementedException(); }
    public T GetPopup<T>() where T : UIPopup { throw new System.NotImplementedException(); }
    public void ClosePopup(UIScreen nextScreen) { throw new System.NotImplementedException(); }
    public void ClosePopup<T>(UIScreen nextScreen = null) where T : UIPopup { throw new System.NotImplementedException(); }
    public void ShowError(PCubedErrorType error, Action onClose = null) { throw new System.NotImplementedException(); }
    public void ShowError(Error error, Action onClose = null) { throw new System.NotImplementedException(); }
    public void ShowError(FenbeLioErrorType error, Action onClose) { throw new System.NotImplementedException(); }
}
