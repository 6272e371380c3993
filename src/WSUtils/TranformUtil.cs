/*
 * Extension methods that change a RectTransform's pivot without moving it on screen. Each one
 * shifts localPosition by the pivot change multiplied by the size. The Text overload uses
 * preferredWidth as the width, so it keeps the rendered text in place rather than the whole rect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace WSUtils
{
	/// <summary>
	/// Tranform extensions.//原点设置恰当位置
	/// </summary>
	public static class TranformUtil
	{
		public static void SetPivot( this RectTransform rectTransform, Vector2 pivot ) {
			if (rectTransform == null) return;
			
			Vector2 size = rectTransform.rect.size;
			   
			Vector2 deltaPivot = rectTransform.pivot - pivot;
			Debug.Log ("deltaPivot"+deltaPivot);
			Debug.Log ("size" + size);
			Vector3 deltaPosition = new Vector3(deltaPivot.x * size.x, deltaPivot.y * size.y);
      
			Debug.Log (deltaPosition.ToString ());
			rectTransform.pivot = pivot;
			// Example at unit scale: size 200 by 100 and a pivot moved from (0.5,0.5) to (0,0)
			// give a delta of (100,50). localPosition drops by that amount, and the rect stays
			// where it was.
			rectTransform.localPosition -= deltaPosition;
			Debug.Log ("locak" + rectTransform.localPosition);
		}

		public static void SetPivot( this Text text, Vector2 pivot ) {
			if (text == null)
				return;

			Vector2 size = new Vector2(text.preferredWidth,text.rectTransform.rect.size.y);
			
			Vector2 deltaPivot = text.rectTransform.pivot - pivot;
			Debug.Log ("deltaPivot"+deltaPivot);
			Debug.Log ("size" + size);
			Vector3 deltaPosition = new Vector3(deltaPivot.x * size.x, deltaPivot.y * size.y);
      
			Debug.Log (deltaPosition.ToString ());
			text.rectTransform.pivot = pivot;
			text.rectTransform.localPosition -= deltaPosition;
			Debug.Log ("locak" + text.rectTransform.localPosition);
		}


	}
}
