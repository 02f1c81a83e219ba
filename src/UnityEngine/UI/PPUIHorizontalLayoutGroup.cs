/*
 * A horizontal layout group built on the shared horizontal-or-vertical base; axis 0 is horizontal,
 * axis 1 is vertical, and false means not vertical.
 */
using UnityEngine;
 
namespace UnityEngine.UI
{
    [AddComponentMenu("Layout/PPUI Horizontal Layout Group", 150)]
	public class PPUIHorizontalLayoutGroup : PPUIHorizontalOrVerticalLayoutGroup
	{
		protected PPUIHorizontalLayoutGroup()
		{}
 
		public override void CalculateLayoutInputHorizontal()
		{
			// Only the horizontal input pass calls the base first. The layout system runs this
			// pass before the vertical one.
			base.CalculateLayoutInputHorizontal();
			CalcAlongAxis(0, false);
		}
 
		public override void CalculateLayoutInputVertical()
		{
			CalcAlongAxis(1, false);
		}
 
		public override void SetLayoutHorizontal()
		{
			SetChildrenAlongAxis(0, false);
		}
 
		public override void SetLayoutVertical()
		{
			SetChildrenAlongAxis(1, false);
		}
	}
}
