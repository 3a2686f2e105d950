/*
 * Shows the currency_seke balance in the text tagged SekeNumber and reacts to IAPBazzar events.
 * Start subscribes to the store-initialised and balance-changed callbacks, and OnDestroy removes
 * them. When the coin balance changes, UpdateSekeText counts the label from its shown value to the
 * new balance, and additions also play a coin particle and a sound. The pack buttons pass fixed
 * product ids to BuyItem.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using Soomla.Store;

public class StoreManager : MonoBehaviour
{
		Text sekeNumber;
		private Animator anim;
		public AudioClip kharidSound;
		public AudioClip giftCoinSound;

		private AudioSource audioSource;
		public GameObject coinParticlePrefab;
		public GameObject coinParticle;

		// Use this for initialization
		void Start ()
		{
				print ("Start " + this);
				IAPBazzar.instance.AddToSoomlaStoreInitializedListeners (onSoomlaStoreInitialized);
				IAPBazzar.instance.AddToCurrencyBalanceChangedListeners (onCurrencyBalanceChanged);

				anim = GetComponent <Animator> ();
				sekeNumber = GameObject.FindGameObjectWithTag ("SekeNumber").GetComponent <Text> ();
		// sekeNumber is null when the tagged object has no Text, and both handlers check it again.
		if (sekeNumber != null) {
						
						sekeNumber.text = "" + IAPBazzar.instance.GetItemBalance ("currency_seke");

				}
				audioSource = gameObject.AddComponent <AudioSource> ();

		}

		public void onSoomlaStoreInitialized ()
		{
				print ("onSoomlaStoreInitialized " + this);
				if (sekeNumber != null) {
						
						sekeNumber.text = "" + IAPBazzar.instance.GetItemBalance ("currency_seke");

				}
		}


		public void onCurrencyBalanceChanged (VirtualCurrency virtualCurrency, int balance, int amountAdded)
		{
				if (virtualCurrency.ItemId == "currency_seke" && sekeNumber != null) {
						// Stopping the running count first keeps two coroutines from writing the
						// label at once. The string overloads are needed because StopCoroutine by
						// name only stops coroutines that were started by name.
						StopCoroutine ("UpdateSekeText");
						StartCoroutine ("UpdateSekeText", balance);

						if (amountAdded > 0) {
								
								if (coinParticle == null) {
										
										// The particle object is created once and reused: later
										// additions move it to coinParticlePosition and replay it.
										coinParticle = (GameObject)Instantiate (coinParticlePrefab, IAPBazzar.instance.coinParticlePosition, Quaternion.identity);

								} else {
										coinParticle.transform.position = IAPBazzar.instance.coinParticlePosition;
										coinParticle.GetComponent <ParticleSystem> ().Play ();

								}
								// The scene's ParticleAttractor gets the current particle system
								// on every addition.
								GameObject.FindObjectOfType <ParticleAttractor> ().pSys = coinParticle.GetComponent <ParticleSystem> ();

								// Adding 600 or more coins plays kharidSound; smaller amounts play
								// giftCoinSound.
								if (amountAdded >= 600) {
										
										audioSource.PlayOneShot (kharidSound);
								} else {
										
										audioSource.PlayOneShot (giftCoinSound);

								}


						}
				}
		}

		IEnumerator UpdateSekeText (int curentbalance)
		{
				// The count starts from the number currently shown, so an interrupted count
				// resumes from where the label stopped.
				float lastSekeBalance = int.Parse (sekeNumber.text);
				int inAmount = curentbalance - (int)lastSekeBalance;

				
                       
               
				//2000 for max
                 float countTime = Mathf.Lerp(0.5f, 2f, inAmount / 2000f);

               // The duration is Mathf.Lerp(0.5, 2, gain/2000), with t clamped, so a gain of +1000
               // counts for 1.25 s. At 1/60 s per frame that is 75 frames of about 13.3 each.
               int numberOfSteps = (int)(countTime / Time.deltaTime);



				

				

				float addAmount = inAmount / (float)numberOfSteps;

				for (int i = 0; i < numberOfSteps; i++) {

						lastSekeBalance += addAmount;
						sekeNumber.text = "" + (int)lastSekeBalance;

						// The final step writes the exact balance, making up for the (int)
						// truncation of the running float.
						if (i == numberOfSteps - 1) {
								sekeNumber.text = "" + (curentbalance);
						}


						yield return null;

				}
		}


		#region clicks
		public void on1_PackClicked ()
		{
				IAPBazzar.instance.BuyItem ("pack1");

		}

		public void on2_PackClicked ()
		{
				IAPBazzar.instance.BuyItem ("pack2");

		}

		public void on3_PackClicked ()
		{
				IAPBazzar.instance.BuyItem ("pack3");

		}

		public void on4_PackClicked ()
		{
				IAPBazzar.instance.BuyItem ("pack4");

		}

		public void on5_PackClicked ()
		{
				IAPBazzar.instance.BuyItem ("pack5");

		}

	public void OpenStore(){


		anim.SetBool ("open", true);

	}
#endregion

	public void OnDestroy ()
	{
		// Removal is skipped when IAPBazzar.instance no longer exists.
		if (IAPBazzar.instance != null) {
			IAPBazzar.instance.RemoveToSoomlaStoreInitializedListeners (onSoomlaStoreInitialized);
			IAPBazzar.instance.RemoveToCurrencyBalanceChangedListeners (onCurrencyBalanceChanged);
		}
	}




}
