// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace FRPCubed.Models
{
    public class UserAlias
    {
        public static event Action UserAliasChangedEvent;
    }
}
