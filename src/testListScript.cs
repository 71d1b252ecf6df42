/*
 * On start, creates the set number of prefab copies under the content container and resets each
 * copy's local scale to one.
 */
using UnityEngine;
public class testListScript : MonoBehaviour {


	[SerializeField] Transform m_ContentContainer;
	[SerializeField] GameObject m_ItemPrefab;
	[SerializeField] int m_ItemsToGenerate;

	void Start () {
		for (int i = 0; i < m_ItemsToGenerate; i++)
		{
			GameObject listItem = Instantiate(m_ItemPrefab);
			listItem.transform.SetParent(m_ContentContainer);
			listItem.transform.localScale = Vector3.one;
		}
	}





	void Update () {
	}
}
