/*
 * Derives the UI root's virtual screen size from its fixed manualHeight and the screen aspect
 * ratio.
 */
using UnityEngine;

namespace Utils
{
	public class NGUIUtils
	{
		public static float GetScreenWidth(UIRoot root)
		{
			float screenAspectRatio = (float)Screen.width/(float)Screen.height;
			// For example, manualHeight 720 on 1920x1080 gives 720 * 1.778 = 1280.
			return root.manualHeight*screenAspectRatio;
		}
		
		public static float GetScreenHeight(UIRoot root)
		{
			return (float)root.manualHeight;
		}
		
		public static void SetUIPanelClippingWidthToScreenWidth(UIPanel panel)
		{
			var screenWidth = GetScreenWidth(NGUITools.FindInParents<UIRoot>(panel.gameObject));
			Vector4 clippingArea = panel.clipRange;
			clippingArea.z = screenWidth;
			panel.clipRange = clippingArea;
		}
	}
}
