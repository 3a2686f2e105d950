/*
 * Sets the Animator's showshoppanel flag to the inverse of its enter flag each time ShopPanel
 * runs.
 */
using UnityEngine;

public class AnimationShopping : MonoBehaviour {

	Animator animatorShop;

	void Start () {
		animatorShop = GetComponent <Animator> ();
	}

	public void ShopPanel () {

		bool isShow = animatorShop.GetBool ("enter");
		if (isShow == false) {
			animatorShop.SetBool ("showshoppanel", true);
		} else {
			animatorShop.SetBool ("showshoppanel", isShow == false);
		}

	}
}
