// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public enum RewardType
{
    Invalid,
    SoftCurrency,
    HardCurrency,
    Tokens,
    Perk,
    PerkPack,
    PerkPackLarge,
    PerkSlot,
    PowerUp,
    Ships,
    ShipSkins,
    ShipModules,
}
