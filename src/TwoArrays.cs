/*
 * Keeps array1 the same length as array2 whenever the component is validated in the editor.
 */
using UnityEngine;

public class TwoArrays : MonoBehaviour {

	public string[] array1;
	public string[] array2;
	internal string[] tempArray;
	internal int index;

	public void OnValidate() {
		if(array1.Length != array2.Length) {
			tempArray = new string[array2.Length];
			for(index = 0; index < tempArray.Length; index++) {
				// Entries are copied by index, repeating the last one when array1 is shorter, so
				// {a, b} against length 4 becomes {a, b, b, b}. An empty array1 gives nulls.
				tempArray[index] = array1.Length == 0 ? null : array1[Mathf.Clamp(index, 0, array1.Length - 1)];
			}
			array1 = tempArray;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
