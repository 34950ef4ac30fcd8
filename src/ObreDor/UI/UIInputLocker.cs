/*
 * Tracks, in static fields shared by every instance, whether a pointer press began over a
 * component carrying this script.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace ObreDor.UI
{
	public class UIInputLocker : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler
	{
		public static bool locked;
		static bool    overComponent;
		static bool startedOver;
		static bool startedOuter = true;

		public void OnPointerExit(PointerEventData eventData)
		{
			overComponent = false;
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			overComponent = true;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (overComponent)
			{
				startedOver = true;
				startedOuter = false;
			}
			else
			{
				startedOuter = true;
				startedOver = false;
			}
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			startedOver = false;
			startedOuter = true;
		}

		/// <summary>
		/// Returns true only from a pointer down over such a component until the next pointer up; a
		/// press that starts elsewhere never locks.
		/// </summary>
		public static bool isLocked()
		{
			if (startedOuter)
				return false;
			return overComponent || startedOver;
		}
	}
}
