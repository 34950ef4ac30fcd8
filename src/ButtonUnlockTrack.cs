/*
 * Shows a track button as locked or unlocked according to an in-app product. The product id is
 * productId with a platform-dependent prefix. Start hides the button if the product is unknown and
 * unlocks it if the product is already owned. While the button is enabled, it listens to
 * MoneyManager purchase events, so a later purchase unlocks it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonUnlockTrack : MonoBehaviour
{
	public string productId;
	public GameObject unlockGO;
	public GameObject lockGO;
	public Button button;

	public string PlatformIdentifier {
		get {
			if (UnityExtensions.platform == RuntimePlatform.Android) {
				return "com.obredor." + productId;
			}
			return BundleUtilities.BundleIdentifier + "." + productId;
		}
	}
	
	void OnEnable() {
		MoneyManager.OnBoughtEvent += OnBought;
	}

	void OnDisable() {
		MoneyManager.OnBoughtEvent -= OnBought;
	}
	
	/// <summary>
	/// Purchases of any other product are ignored, because the incoming id must equal the full
	/// platform identifier.
	/// </summary>
	void OnBought( string inAppId ) {
		if( inAppId != PlatformIdentifier )
			return;

		UnlockTrack();
	}
	void UnlockTrack()
	{
		lockGO.SetActive( false );
		unlockGO.SetActive( true );
		button.enabled = true;
	}
	void Start()
	{
		if( !MoneyManager.ProductExists( PlatformIdentifier ) )
		{
			gameObject.SetActive( false );
			return;
		}

		if( MoneyManager.IsPurchased( PlatformIdentifier ) )
		{
			UnlockTrack();
			return;
		}
	}

	public void OnClick()
	{
		MoneyManager.Purchase( PlatformIdentifier );
	}
}
