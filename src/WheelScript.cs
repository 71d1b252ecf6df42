using UnityEngine;

public class WheelScript :MonoBehaviour {
	/// <summary>
	/// Degrees per second; 600 is about 1.7 turns each second at any frame rate.
	/// </summary>
	public float speed= 600;


	// Use this for initialization
	void Start () {



	}
	
	// Update is called once per frame
	void Update () {

		rotate ();
	
	}
		void rotate ()
		{
		
			transform.Rotate (0, 0, speed * Time.deltaTime);
		}

	

}
