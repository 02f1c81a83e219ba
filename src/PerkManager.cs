// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class PerkManager : MelriLor.Core.Singleton<PerkManager>
{
    public void ApplyPerkEffects() { throw new System.NotImplementedException(); }
    public void RemovePerkEffects() { throw new System.NotImplementedException(); }
    public void AwardPerk(string shortName, int amount) { throw new System.NotImplementedException(); }
    public void AwardPerkSlot(int slot) { throw new System.NotImplementedException(); }
}
