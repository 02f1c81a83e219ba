// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class MusicGroup
{
    public void SetDefaultTrack() { throw new System.NotImplementedException(); }
    public void SetMenuMusicSubTrack() { throw new System.NotImplementedException(); }
    public void SetRunSubTrack() { throw new System.NotImplementedException(); }
    public void SetFinaleSubTrack() { throw new System.NotImplementedException(); }
}
