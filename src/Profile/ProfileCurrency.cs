// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Profile
{
    public class ProfileCurrency
    {
        public static event Action<int> CurrencyChangedEvent;
        public int Current { get; set; }
        public void Increase(int amount, ProfileCurrency.ChangeType changeType, bool save = false) { throw new System.NotImplementedException(); }
        public void Spend(int amount, ProfileCurrency.ChangeType changeType, bool save) { throw new System.NotImplementedException(); }
        public bool CanAfford(int amount) { throw new System.NotImplementedException(); }

        public enum ChangeType
        {
            Awarded,
            Spent,
        }
    }
}
