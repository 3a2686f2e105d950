using UnityEngine;

/// <summary>
/// Opens and closes the shop panel through its animator's "IsHidden" bool.
/// </summary>
public class StoreButton : MonoBehaviour
{
	public Animator animatorShop;

	public void ShopPanel ()
	{
		bool isHidden = animatorShop.GetBool ("IsHidden");
		animatorShop.SetBool ("IsHidden", !isHidden);
	}
}
