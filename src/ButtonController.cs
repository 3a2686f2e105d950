/*
 * Forwards presses on a UI button to GameManager along with the button's label text, and plays its
 * press animations; isActive gates all input and animation.
 */
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonController : MonoBehaviour 
{	
	Text text;
	Button button;
	GameObject gameobject;
	Animator animator;
	public static ButtonController instance;
	public int iIndex;
	public int jIndex;
	public bool locked = false;
	public bool isActive = true;



	// Use this for initialization
	void Start () {
		gameobject = gameObject;
		text = GetComponentInChildren <Text>();
		button = GetComponent <Button>();
		animator = GetComponent <Animator>();
		instance=this;
	}

	public void OnClicked(){
		if (isActive) {
			GameManager.instance.OnMouseEnter(text.text, this);
		}
	}
	public void OnPointerDown(){
		if (isActive) {
			GameManager.instance.Clickled = true;
			OnClicked ();
		}
	}

	public void PointerEnter(bool clicked){
		if (isActive) {
			// Entering while mouse button 0 is held counts as a click, so a drag across buttons
			// reaches each one.
			if (Input.GetMouseButton (0)) {
				OnClicked ();
			}
		}
	}

	public void OnPointerUp(){
		
	}


	public void PlayAnimPress(){
		if (isActive) {
			// Start may not have run yet, so the Animator is fetched on demand.
			if (animator == null) {
				animator = GetComponent<Animator> ();
			}
			animator.SetTrigger ("Pressed");
		}
	}

	public void PlayForceAnimPress(){
		if (isActive) {
			if (animator == null) {
				animator = GetComponent<Animator> ();
			}
			animator.SetTrigger ("ForcePressed");
		}
	}

	public void DeActivateButton(){
		// The forced animation plays first because PlayForceAnimPress does nothing once isActive
		// is false.
		PlayForceAnimPress();
		isActive = false;
	}

	public void ActivateButton(){
		isActive = true;
	}



}
