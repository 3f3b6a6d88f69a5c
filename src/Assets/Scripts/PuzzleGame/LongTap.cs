/*
 * Turns a held pointer into long-press events. OnPointerDown resets the timer and keeps the event
 * data. Update adds frame time while the pointer is held and, once pressTime reaches intervalTime,
 * fires onLongPress once with the down data. OnPointerUp fires onLongPressUp only if that
 * happened. With 0.5 seconds and 0.2-second frames, the event fires on the third frame at 0.6.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 長押しの検出
	/// </summary>
	public class LongTap : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public class LongTapEvent : UnityEvent<BaseEventData> { }

		/// <summary>長押しと判定する秒数</summary>
		public float intervalTime = 0.5f;
		public LongTapEvent onLongPress = new LongTapEvent();
		public LongTapEvent onLongPressUp = new LongTapEvent();

		private bool isPressing;
		private bool isLongPressed;
		private float pressTime;
		private PointerEventData pressData;

		public void OnPointerDown(PointerEventData eventData)
		{
			isPressing = true;
			isLongPressed = false;
			pressTime = 0.0f;
			pressData = eventData;
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			isPressing = false;
			if (isLongPressed) {
				onLongPressUp.Invoke(eventData);
			}
		}

		private void Update()
		{
			if (!isPressing || isLongPressed) {
				return;
			}
			pressTime += Time.deltaTime;
			if (pressTime >= intervalTime) {
				isLongPressed = true;
				onLongPress.Invoke(pressData);
			}
		}
	}
}
