/*
 * Runs a sectioned prize wheel. The start button launches a coroutine that turns the attached
 * object in half-slice steps: first freely until the player stops it or a random time runs out,
 * then through a slowing run of steps. The wheel is snapped to a slice boundary and its z angle is
 * turned into a slice index. A second coroutine then shows the prize for that index. The offline
 * path adds the prize to CoiGemScript and saves it, while the online path only displays it and
 * passes the index to MenuOnline.saveAwardHour.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpiningManager : MonoBehaviour
{

	public GameObject buttonStart;
	public GameObject buttonStop;
	public GameObject waitText;

	public GameObject coinIcon;
	public GameObject gemIcon;
	public GameObject lifeIcon;
	public Text winText;
	public GameObject coinIcon2;
	public GameObject gemIcon2;
	public GameObject lifeIcon2;
	public Text winText2;
	public GameObject awardInfo;
	public GameObject awardInfo_notads;
	public GameObject dailyAward_object;

	int randVal;
	float timeInterval = 0;
	bool isCoroutine;
	bool stop = false;
	int finalAngle;
	/// <summary>
	/// Number of equal wheel slices; the reward switches below handle indices 0 to 7.
	/// </summary>
	public int section = 0;


	/// <summary>
	/// Degrees per slice, for example 45 with eight slices.
	/// </summary>
	float totalAngle = 0;
	/// <summary>
	/// Starts true; adsShow sets it false and nothing here sets it back, so after a video request
	/// every later offline reward uses the second panel.
	/// </summary>
	bool ads = true;
	public string[] PrizeName;

	CoiGemScript coiGem;
	// Use this for initialization
	void Start()
	{

		coiGem = GameObject.Find("CoiGem").GetComponent<CoiGemScript>();
		isCoroutine = true;
		// Integer division, so section must be nonzero. With 8 slices this gives 45; a count that
		// does not divide 360, such as 7, gives 51, and final angles may then match no slice.
		totalAngle = 360 / section;

	}

	/// <summary>
	/// Both buttons are hidden while the wheel spins.
	/// </summary>
	public void startRotate()
	{
		stop = false;
		buttonStart.SetActive(false);
		buttonStop.SetActive(false);
		waitText.SetActive(true);
		StartCoroutine(Spin());
	}

	public void stopRotate()
	{
		// This only ends the free-spin loop in Spin at its next frame; the slowing run still
		// follows.
		stop = true;
		waitText.SetActive(true);
		buttonStop.SetActive(false);
	}

	IEnumerator Spin()
	{
		isCoroutine = false;
		randVal = Random.Range(200, 300);

		// Integer Random.Range excludes the upper bound, so the free phase lasts from 0.1 to 1.9
		// seconds of frame time.
		float timeChk = 0.1f * Random.Range(1, 20);
		// A near-zero wait, so the first fifth of the slowing steps advance almost every frame.
		timeInterval = 0.0001f * Time.deltaTime * 2;

		while (!stop && timeChk >= 0)
		{
			timeChk -= Time.deltaTime;
			// Each frame turns half a slice (22.5° with 8 slices), so the wheel can come to rest
			// halfway between boundaries.
			this.gameObject.transform.Rotate(0, 0, totalAngle / 2);
			yield return null;
		}
		// Marks the free phase as over; startRotate clears the flag before the next spin.
		stop = true;
		randVal = Random.Range(100, 150);

		// Runs 100 to 149 more half-slice steps, and each later threshold overrides the earlier
		// ones. With 100 steps, steps 21–50 wait 0.5×deltaTime, 51–70 wait 1.0, 71–80 wait 1.5,
		// 81–90 wait 2.0, and 91–99 wait 2.5.
		for (int i = 0; i < randVal; i++)
		{

			this.gameObject.transform.Rotate(0, 0, totalAngle / 2);
			if (i > Mathf.RoundToInt(randVal * 0.2f)) {
				timeInterval = 0.5f * Time.deltaTime;

			}
			if (i > Mathf.RoundToInt(randVal * 0.5f)) {
				timeInterval = 1.0f * Time.deltaTime;

			}
			if (i > Mathf.RoundToInt(randVal * 0.7f)) {
				timeInterval = 1.5f * Time.deltaTime;

			}
			if (i > Mathf.RoundToInt(randVal * 0.8f)) {
				timeInterval = 2.0f * Time.deltaTime;

			}
			if (i > Mathf.RoundToInt(randVal * 0.9f)) {
				timeInterval = 2.5f * Time.deltaTime;

			}
			yield return new WaitForSeconds(timeInterval);
		}

		// If the rounded angle is not a multiple of a slice, the wheel sits on a half step, and
		// one more half slice moves it onto a boundary. An angle of 90° with 45° slices stays as
		// it is and gives index 2.
		if (Mathf.RoundToInt (this.gameObject.transform.eulerAngles.z) % totalAngle != 0) {
			this.gameObject.transform.Rotate (0, 0, totalAngle / 2);
		}
		finalAngle = Mathf.RoundToInt (this.gameObject.transform.eulerAngles.z) % 360;
		// Picks the slice whose start angle equals the final angle; if none matches, no reward
		// coroutine starts.
		for (int i = 0; i < section; i++) {
			if (finalAngle == i * totalAngle) {
				StartCoroutine (showRewardInfo (i));
			}
		}
		isCoroutine = true;
	}




	IEnumerator showRewardInfo(int i)
	{
		// The panel appears one second after the wheel stops.
		yield return new WaitForSeconds(1);
		waitText.SetActive(false);
		GlobalDataScript.getAward = 1;
		if (ads) {
			awardInfo.SetActive (true);


			// Prizes by slice: 0 gives 50 coins, 1 gives 20 gems, 2 gives 200 coins, 3 gives 5
			// gems, 4 gives 10 coins, 5 gives one life, 6 gives 100 coins and 7 gives 10 gems.
			// Each case shows the matching icon, adds the amount to CoiGemScript and plays the
			// matching Menu animation.
			switch(i)
			{	
			case 0:
				coinIcon.SetActive(true);
				gemIcon.SetActive(false);
				lifeIcon.SetActive(false);
				winText.text = "50";
				coiGem.CoiFun += 50;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstore");
				break;
			case 1:

				coinIcon.SetActive(false);
				gemIcon.SetActive(true);
				lifeIcon.SetActive(false);

				winText.text = "20";
				coiGem.GemFun += 20;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstoregem");
				break;
			case 2:
				coinIcon.SetActive(true);
				gemIcon.SetActive(false);
				lifeIcon.SetActive(false);
				winText.text = "200";
				coiGem.CoiFun += 200;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstore");
				break;
			case 3:

				coinIcon.SetActive(false);
				gemIcon.SetActive(true);
				lifeIcon.SetActive(false);

				winText.text = "5";
				coiGem.GemFun += 5;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstoregem");
				break;
			case 4:				
				coinIcon.SetActive(true);
				gemIcon.SetActive(false);
				lifeIcon.SetActive(false);
				winText.text = "10";
				coiGem.CoiFun += 10;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstore");
				break;
			case 5:

				coinIcon.SetActive(false);
				gemIcon.SetActive(false);
				lifeIcon.SetActive(true);

				winText.text = "1";
				coiGem.LifFun += 1;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("life1store");
				break;
			case 6:

				coinIcon.SetActive(true);
				gemIcon.SetActive(false);
				lifeIcon.SetActive(false);

				winText.text = "100";
				coiGem.CoiFun += 100;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstore");
				break;
			case 7:

				coinIcon.SetActive(false);
				gemIcon.SetActive(true);
				lifeIcon.SetActive(false);

				winText.text = "10";
				coiGem.GemFun += 10;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstoregem");
				break;

			}
		} else {

			// Grants the same prizes as above, shown on the second panel with its own icons and
			// text.
			awardInfo_notads.SetActive (true);


			switch(i)
			{	
			case 0:
				coinIcon2.SetActive(true);
				gemIcon2.SetActive(false);
				lifeIcon2.SetActive(false);
				winText2.text = "50";
				coiGem.CoiFun += 50;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstore");
				break;
			case 1:

				coinIcon2.SetActive(false);
				gemIcon2.SetActive(true);
				lifeIcon2.SetActive(false);

				winText2.text = "20";
				coiGem.GemFun += 20;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstoregem");
				break;
			case 2:
				coinIcon2.SetActive(true);
				gemIcon2.SetActive(false);
				lifeIcon2.SetActive(false);
				winText2.text = "200";
				coiGem.CoiFun += 200;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstore");
				break;
			case 3:

				coinIcon2.SetActive(false);
				gemIcon2.SetActive(true);
				lifeIcon2.SetActive(false);

				winText2.text = "5";
				coiGem.GemFun += 5;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstoregem");
				break;
			case 4:				
				coinIcon2.SetActive(true);
				gemIcon2.SetActive(false);
				lifeIcon2.SetActive(false);
				winText2.text = "10";
				coiGem.CoiFun += 10;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstore");
				break;
			case 5:

				coinIcon2.SetActive(false);
				gemIcon2.SetActive(false);
				lifeIcon2.SetActive(true);

				winText2.text = "1";
				coiGem.LifFun += 1;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("life1store");
				break;
			case 6:

				coinIcon2.SetActive(true);
				gemIcon2.SetActive(false);
				lifeIcon2.SetActive(false);

				winText2.text = "100";
				coiGem.CoiFun += 100;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstore");
				break;
			case 7:

				coinIcon2.SetActive(false);
				gemIcon2.SetActive(true);
				lifeIcon2.SetActive(false);

				winText2.text = "10";
				coiGem.GemFun += 10;
				GlobalDataScript.animPlay = true;
				GameObject.Find ("Main Camera").GetComponent<Menu> ().showAnimationDaily ("getstoregem");
				break;

			}
		}
		// Runs after either branch, so every offline reward is saved and its slice index is
		// logged.
		coiGem.saveUserData();
		coiGem.sendAnalytics("getRewardCircle",i.ToString(),"menu");

	}

	public void adsShow()
	{
		ads = false;
		// Requests video ad 1 from AdsScript on "Main Camera".
		GameObject.Find ("Main Camera").GetComponent<AdsScript>().requestVideoAds(1);
		coiGem.sendAnalytics ("videoCircleReward", "request", "menu");
	}


	public void closeDailyAward()
	{
		awardInfo_notads.SetActive (false);
		awardInfo.SetActive (false);
		dailyAward_object.SetActive (false);
	}

	/// <summary>
	/// Hides both result panels and shows the start button again, so the wheel can be spun once
	/// more.
	/// </summary>
	public void reagin_chance()
	{
		awardInfo_notads.SetActive (false);
		awardInfo.SetActive (false);
		buttonStart.SetActive (true);
		buttonStop.SetActive(false);
		coiGem.sendAnalytics("reagainCircleReward","show","menu");


	}

	/// <summary>
	/// Works like startRotate, but the finished spin ends in showRewardOnline.
	/// </summary>
	public void startRotateOnline()
	{
		stop = false;
		buttonStart.SetActive (false);
		buttonStop.SetActive(false);
		waitText.SetActive (true);
		StartCoroutine (SpinOnline ());
	}

	/// <summary>
	/// Same spin and snapping as Spin; only the reward coroutine it starts differs.
	/// </summary>
	IEnumerator SpinOnline()
	{
		isCoroutine = false;
		randVal = Random.Range (200, 300);

		float timeChk = 0.1f * Random.Range (1, 20);
		timeInterval = 0.0001f * Time.deltaTime * 2;

		while (!stop && timeChk >= 0) {
			timeChk -= Time.deltaTime;
			this.gameObject.transform.Rotate (0, 0, totalAngle / 2);
			yield return null;
		}
		stop = true;
		randVal = Random.Range (100, 150);

		for (int i = 0; i < randVal; i++) {

			this.gameObject.transform.Rotate (0, 0, totalAngle / 2);
			if (i > Mathf.RoundToInt (randVal * 0.2f)) {
				timeInterval = 0.5f * Time.deltaTime;

			}
			if (i > Mathf.RoundToInt (randVal * 0.5f)) {
				timeInterval = 1.0f * Time.deltaTime;

			}
			if (i > Mathf.RoundToInt (randVal * 0.7f)) {
				timeInterval = 1.5f * Time.deltaTime;

			}
			if (i > Mathf.RoundToInt (randVal * 0.8f)) {
				timeInterval = 2.0f * Time.deltaTime;

			}
			if (i > Mathf.RoundToInt (randVal * 0.9f)) {
				timeInterval = 2.5f * Time.deltaTime;

			}
			yield return new WaitForSeconds (timeInterval);
		}

		if (Mathf.RoundToInt (this.gameObject.transform.eulerAngles.z) % totalAngle != 0) {
			this.gameObject.transform.Rotate (0, 0, totalAngle / 2);
		}
		finalAngle = Mathf.RoundToInt (this.gameObject.transform.eulerAngles.z) % 360;
		for (int i = 0; i < section; i++) {
			if (finalAngle == i * totalAngle) {
				StartCoroutine (showRewardOnline (i));
			}
		}
		isCoroutine = true;
	}



	/// <summary>
	/// Uses only the second panel, whatever ads holds, and adds no currency here.
	/// </summary>
	IEnumerator showRewardOnline(int i)
	{
		yield return new WaitForSeconds (1);
		waitText.SetActive (false);
		awardInfo_notads.SetActive (true);

		// Online amounts differ from the offline table at slice 2 (150 coins) and slice 5 (30 gems
		// with the gem icon instead of a life).
		switch (i) {
		case 0:
			coinIcon2.SetActive (true);
			gemIcon2.SetActive (false);
			lifeIcon2.SetActive (false);
			winText2.text = "50";
			break;
		case 1:
			coinIcon2.SetActive (false);
			gemIcon2.SetActive (true);
			lifeIcon2.SetActive (false);
			winText2.text = "20";
			break;
		case 2:
			coinIcon2.SetActive (true);
			gemIcon2.SetActive (false);
			lifeIcon2.SetActive (false);
			winText2.text = "150";
			break;
		case 3:
			coinIcon2.SetActive (false);
			gemIcon2.SetActive (true);
			lifeIcon2.SetActive (false);
			winText2.text = "5";
			break;
		case 4:
			coinIcon2.SetActive (true);
			gemIcon2.SetActive (false);
			lifeIcon2.SetActive (false);
			winText2.text = "10";
			break;
		case 5:
			coinIcon2.SetActive (false);
			gemIcon2.SetActive (true);
			lifeIcon2.SetActive (false);
			winText2.text = "30";
			break;
		case 6:
			coinIcon2.SetActive (true);
			gemIcon2.SetActive (false);
			lifeIcon2.SetActive (false);
			winText2.text = "100";
			break;
		case 7:
			coinIcon2.SetActive (false);
			gemIcon2.SetActive (true);
			lifeIcon2.SetActive (false);
			winText2.text = "10";
			break;
		}

		// The slice index is handed to MenuOnline.saveAwardHour on "Main Camera".
		GameObject.Find ("Main Camera").GetComponent<MenuOnline>().saveAwardHour(i);//online

	}



}
