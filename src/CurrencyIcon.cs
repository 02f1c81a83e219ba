// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class CurrencyIcon : MonoBehaviour
{
    public void SetState(CostType type, int amount) { throw new System.NotImplementedException(); }
}
