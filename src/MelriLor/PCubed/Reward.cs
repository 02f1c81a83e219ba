// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.PCubed
{
    public class Reward
    {
        public List<Reward.Item> Items { get; set; }

        public class Item
        {
            public string Data { get; set; }
        }
    }
}
