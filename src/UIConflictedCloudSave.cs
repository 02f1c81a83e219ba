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

public class UIConflictedCloudSave : MonoBehaviour
{
    public void UpdateText(ConflictedCloudSave save) { throw new System.NotImplementedException(); }
}
