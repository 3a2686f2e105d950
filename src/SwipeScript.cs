/*
 * Detects quick horizontal touch swipes and drives ScrollController. A touch counts if it ends
 * within 0.5 s of starting and more than 50 pixels from where it began, and its larger axis
 * decides the direction. A rightward swipe calls MainPanleShiftState(true) and a leftward one
 * calls it with false; vertical swipes are ignored.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour
{
	ScrollController scrollController;

	Vector2 fingerStartPos = Vector2.zero;
	float fingerStartTime = 0.0f;
	float minSwipeDist = 50f;
	float maxSwipeTime = 0.5f;
	bool isSwipe= false;
	// Use this for initialization
	void Start ()
	{
		scrollController = FindObjectOfType<ScrollController>();
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (Input.touchCount > 0) {
			// All touches share isSwipe, the start time and the start position, so a second
			// finger's Began overwrites the first finger's values.
			foreach (Touch touch in Input.touches) {
				switch (touch.phase) {
				case TouchPhase.Began :
				isSwipe = true;
				fingerStartTime = Time.time;
				fingerStartPos = touch.position;
					break;
				
				case TouchPhase.Canceled : 
				isSwipe = false;
					break;
				
				case TouchPhase.Ended :
					float gestureTime = Time.time - fingerStartTime;
					float gestureDist = (touch.position - fingerStartPos).magnitude;

					if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) {
						Vector2 direction = touch.position - fingerStartPos;
						Vector2 swipeType = Vector2.zero;
						
						// A move of (120, 40) is horizontal with a sign of 1, giving a rightward
						// swipe. A move of (30, -90) is vertical and is ignored.
						if (Mathf.Abs (direction.x) > Mathf.Abs (direction.y)) {
							// the swipe is horizontal:
							swipeType = Vector2.right * Mathf.Sign (direction.x);
						} else {
							// the swipe is vertical:
							swipeType = Vector2.up * Mathf.Sign (direction.y);
						}

						if (swipeType.x != 0.0f) {
							if (swipeType.x > 0.0f) {

								scrollController.MainPanleShiftState (true);
							
							} else {
							
								scrollController.MainPanleShiftState (false);
							}

						}

				}
				break;

			}
		}
	}
	}
}
