/*
 * Deactivates the assigned object whenever hideObject is called.
 */
using UnityEngine;

public class hideObjectAnim : MonoBehaviour {

	public GameObject objectH;
	public void hideObject()
	{
		objectH.SetActive (false);
	}

}
