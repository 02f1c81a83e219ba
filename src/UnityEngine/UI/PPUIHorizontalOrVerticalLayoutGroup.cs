// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace UnityEngine.UI
{
    public abstract class PPUIHorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        protected void CalcAlongAxis(int axis, bool isVertical) { throw new System.NotImplementedException(); }
        protected void SetChildrenAlongAxis(int axis, bool isVertical) { throw new System.NotImplementedException(); }
    }
}
