/*
 * Connects the Bazaar billing plugin's static events to the game while this component is enabled,
 * and detaches them when it is disabled. Billing availability is stored in
 * GlobalDataScript.bazaarOk. A successful purchase is consumed at once, then checked against an
 * MD5 of a fixed prefix plus the product id. It is then routed by GlobalDataScript.scene to the
 * active scene's Menu, TQGGameController or MenuOnline, either to be saved or to show an error
 * message. Most other handlers are empty.
 */
using UnityEngine;
using System.Collections.Generic;
using BazaarPlugin;

public class BazaarIABEventListener : MonoBehaviour
{

	void OnEnable()
	{
		// Static events keep a reference to each handler, so pairing these subscriptions with the
		// removals in OnDisable stops a disabled or destroyed listener from being called. Any
		// exception here is swallowed, and the handlers added before it stay attached.
		try{
			IABEventManager.billingSupportedEvent += billingSupportedEvent;
			IABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
			IABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			IABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			IABEventManager.querySkuDetailsSucceededEvent += querySkuDetailsSucceededEvent;
			IABEventManager.querySkuDetailsFailedEvent += querySkuDetailsFailedEvent;
			IABEventManager.queryPurchasesSucceededEvent += queryPurchasesSucceededEvent;
			IABEventManager.queryPurchasesFailedEvent += queryPurchasesFailedEvent;
			IABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
			IABEventManager.purchaseFailedEvent += purchaseFailedEvent;
			IABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			IABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		}catch (System.Exception) {
		}
	}


	void OnDisable()
	{
		// This must remove exactly the handlers OnEnable added, or a re-enabled component would
		// receive each event twice.
		try{
			IABEventManager.billingSupportedEvent -= billingSupportedEvent;
			IABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
			IABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			IABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
			IABEventManager.querySkuDetailsSucceededEvent -= querySkuDetailsSucceededEvent;
			IABEventManager.querySkuDetailsFailedEvent -= querySkuDetailsFailedEvent;
			IABEventManager.queryPurchasesSucceededEvent -= queryPurchasesSucceededEvent;
			IABEventManager.queryPurchasesFailedEvent -= queryPurchasesFailedEvent;
			IABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			IABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
			IABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
			IABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		}catch (System.Exception) {
		}
	}

		

	// billing is ready and purchase info can be fetched
	void billingSupportedEvent()
	{
		GlobalDataScript.bazaarOk = true;
	}


	// billing is not ready because some error occurred
	void billingNotSupportedEvent( string error )
	{
		GlobalDataScript.bazaarOk = false;
	}


	// The inventory has been fetched. Note that the results here are completely independant from Consume, Purchase and Subscription
	void queryInventorySucceededEvent( List<BazaarPurchase> purchases, List<BazaarSkuInfo> skus )
	{
	}


	// inventory could not be retrieved
	void queryInventoryFailedEvent( string error )
	{
	}


	// Sku Info has been fetched
	void querySkuDetailsSucceededEvent( List<BazaarSkuInfo> skus )
	{
	}


	// Sku Info retreival has failed
	void querySkuDetailsFailedEvent( string error )
	{
	}


	// Previous(cached) purchases info has been fetched
	void queryPurchasesSucceededEvent( List<BazaarPurchase> purchases )
	{
	}


	// Previous(cached) purchases info could not be retrieved
	void queryPurchasesFailedEvent( string error )
	{
	}



	/// <summary>
	/// Returns the lowercase hexadecimal MD5 of the string's UTF-8 bytes. Each byte is padded to
	/// two digits, so 0x0A becomes "0a" rather than "a", and the 16 hash bytes yield 32 characters.
	/// </summary>
	string Md5Sum(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);

		// hash bytes
		System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);

		// Convert the hash bytes to a string (base 16)
		string hashString = "";

		for (int i = 0; i < hashBytes.Length; i++)
		{
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}

		return hashString.PadLeft(32, '0');
	}


	// A purchase has been made and is successful
	void purchaseSucceededEvent( BazaarPurchase purchase )
	{
		string pd = purchase.ProductId;
		// b is the expected developer payload: the hash of the fixed prefix followed by the
		// product id.
		string b = Md5Sum ("PAYLOAD_SALT_PLACEHOLDER" + purchase.ProductId);
		// The product is consumed before the check below, so it is consumed whether or not the
		// purchase passes.
		BazaarIAB.consumeProduct (pd);
		// The purchase is rejected with message 2 when its payload differs from the expected hash
		// or its purchase token contains a dot.
		if (b != purchase.DeveloperPayload || purchase.PurchaseToken.Contains("."))
		{
			// GlobalDataScript.scene selects the receiver: 1 and 3 look up "Main Camera" for Menu
			// or MenuOnline, and 2 looks up "GameControllerImageAnswers". Any other value does
			// nothing.
			switch (GlobalDataScript.scene) {
			case 1:
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showMessage (2);
				break;
			case 2:
				GameObject.Find ("GameControllerImageAnswers").GetComponent<TriviaQuizGame.TQGGameController> ().showMessage (2);
				break;
			case 3:
				GameObject.Find ("Main Camera").GetComponent<MenuOnline> ().showMessage (2);
				break;
			}
		}
		else
		{
			switch (GlobalDataScript.scene) {
			case 1:
				// saveStore receives the product id together with the purchase token.
				GameObject.Find ("Main Camera").GetComponent<Menu> ().saveStore (pd, purchase.PurchaseToken);
				break;
			case 2:
				GameObject.Find ("GameControllerImageAnswers").GetComponent<TriviaQuizGame.TQGGameController> ().saveStore (pd, purchase.PurchaseToken);
				break;
			case 3:
				GameObject.Find ("Main Camera").GetComponent<MenuOnline> ().saveStore (pd, purchase.PurchaseToken);
				break;
			}
		}

	}


	// A purchase has failed
	void purchaseFailedEvent( string error )
	{
		// Only scenes 1 and 2 show the failure message here; in scene 3 a failed purchase shows
		// nothing.
		switch (GlobalDataScript.scene) {
		case 1:
			GameObject.Find ("Main Camera").GetComponent<Menu> ().showMessage (2);
			break;
		case 2:
			GameObject.Find ("GameControllerImageAnswers").GetComponent<TriviaQuizGame.TQGGameController> ().showMessage (2);
			break;
		}
	}


	// A purchase is consumed
	void consumePurchaseSucceededEvent( BazaarPurchase purchase )
	{
	}


	// A consume action failed
	void consumePurchaseFailedEvent( string error )
	{
	}

}
