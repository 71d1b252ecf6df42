/*
 * Drives the online menu's account screens and its per-frame timers. Update counts down the offer,
 * award and daily timers, shows or hides the wait panel from flags, and starts a reconnect when
 * checkError is raised. The register, guest, login, password-change and recovery methods check
 * their input and set ShowWait where a server reply is expected. Each then emits a socket event
 * whose JSON carries a CHK value built by encrypt over a salted concatenation of the sent fields.
 * reConnectServer and its coroutine retry a re-login a bounded number of times and then reload the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SocketIO;
using UnityEngine.SceneManagement;
using ArabicSupport;
using System.Text.RegularExpressions;

public partial class MenuOnline : MonoBehaviour {

	void Update () {		
		// The flag is cleared at once, so one raised error starts one reconnect chain;
		// reConnectServerCheck keeps that chain going.
		if(checkError){
			checkError = false;
			waitDisconnect.SetActive(true);
			reConnectServer();
		}

		OnlineGameControl.timeRunning += Time.deltaTime;
		
		if(coinOffer){
			if (coinOfferTime > 0) {
				// The label is redrawn only when the whole-second part drops this frame. With 5.02
				// left and deltaTime 0.03, (int)5.02 is 5 and (int)4.99 is 4, so it updates once
				// per second and shows the value from before the subtraction.
				if(((int)coinOfferTime) > ((int)(coinOfferTime - Time.deltaTime))){
					timers[2].text = Fa.faConvertnum(convert2time(coinOfferTime,0));
				}
				coinOfferTime -= Time.deltaTime;
			} else {
				// At zero or below, the offer is closed and its banner hidden. Gem, VIP and custom
				// offers repeat this pattern with timers[3..5] and fixUIObject[3..5].
				coinOffer = false;
				fixUIObject[2].SetActive(false);
			}
		}

		if(gemOffer){
			if (gemOfferTime > 0) {
				if(((int)gemOfferTime) > ((int)(gemOfferTime - Time.deltaTime))){
					timers[3].text = Fa.faConvertnum(convert2time(gemOfferTime,0));
				}
				gemOfferTime -= Time.deltaTime;
			} else {
				gemOffer = false;
				fixUIObject[3].SetActive(false);
			}
		}

		if(vipOffer){
			if (vipOfferTime > 0) {
				if(((int)vipOfferTime) > ((int)(vipOfferTime - Time.deltaTime))){
					timers[4].text = Fa.faConvertnum(convert2time(vipOfferTime,0));
				}
				vipOfferTime -= Time.deltaTime;
			} else {
				vipOffer = false;
				fixUIObject[4].SetActive(false);
			}
		}

		if(customOffer){
			if (customTime > 0) {
				if(((int)customTime) > ((int)(customTime - Time.deltaTime))){
					timers[5].text = Fa.faConvertnum(convert2time(customTime,0));
				}
				customTime -= Time.deltaTime;
			} else {
				customOffer = false;
				fixUIObject[5].SetActive(false);
			}
		}

		if(timerAward){
			if (timeAward > 0) {
				if(((int)timeAward) > ((int)(timeAward - Time.deltaTime))){
					timers[0].text = Fa.faConvertnum(convert2time(timeAward,0));
				}
				timeAward -= Time.deltaTime;
			} else {
				// When the award countdown ends, the award button is enabled again and a fixed
				// label is restored.
				awardButton.GetComponent<Button>().interactable = true;
				timerAward = false;
				timers[0].text = Fa.faConvert("گردونه شانس");
			}
		} 

		if(timerDaily){
			if (timeDaily > 0) {
				if(((int)timeDaily) > ((int)(timeDaily - Time.deltaTime))){
					timers[1].text = Fa.faConvertnum(convert2time(timeDaily,0));
				}
				timeDaily -= Time.deltaTime;
			} else {
				// When the daily countdown ends, the cached daily rankings are dropped by
				// replacing the dictionary.
				OnlineGameControl.dailyRank = new Dictionary<string, List<string>>();
				timerDaily = false;
				timers[1].text = ("00:00:00");
			}
		} 

		// This block runs before the ShowWait check, so timewait only starts growing the frame
		// after the panel opens. Past 20 seconds ShowWaitno is set, and the block below hides the
		// panel in the same frame.
		if (WaitPanelOff) {
			timewait += Time.deltaTime;
			if (timewait > 20) {
				WaitPanelOff = false;
				ShowWaitno = true;
				timewait = 0;
			}
		}
		if (ShowWait) {
			ShowWait = false;
			WaitPanelOff = true;
			waitpanel.SetActive (true);
		}
		if (ShowWaitno) {
			ShowWaitno = false;
			WaitPanelOff = false;
			waitpanel.SetActive (false);
		}
	}
		
	public void showLogin(){
		loginPannel.SetActive(true);
		registerPannel.SetActive(false);
	}

	public void showRegister(){
		loginPannel.SetActive(false);
		registerPannel.SetActive(true);
	}

	public void register(){
		// The checks run in order and stop at the first failure with a toast through jo; in that
		// case nothing is sent.
		if (Usernametext.text.Length < 6) {
			jo.Call ("makeToast", "نام کاربری باید حداقل 6 حرف داشته باشد.");
			return;
		}
		if (Passwordtext.text.Length < 6 || rePasswordtext.text.Length < 6) {
			jo.Call ("makeToast", "رمز عبور باید حداقل 6 حرف داشته باشد.");
			return;
		}
		if (Passwordtext.text != rePasswordtext.text) {
			jo.Call ("makeToast", "رمز عبور باید با تکرارش برابر باشد.");
			return;
		}
		// Email is optional: an empty field skips validation and is sent as an empty string.
		if(Emailtext.text.Length>0){
			if(!EmailIsValid(Emailtext.text)){
				jo.Call ("makeToast", "ایمیل وارد شده نامعتبر می باشد.");
				return;
			}
		}
		// Setting ShowWait and zeroing timewait makes the next Update show the wait panel with a
		// fresh 20-second limit.
		ShowWait = true;
		timewait = 0;
		username = Usernametext.text;
		password = Passwordtext.text;
		email = Emailtext.text;
		JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
		data.AddField("US",username);
		data.AddField("PW",password);
		data.AddField("EM",email);
		data.AddField("OS",OnlineGameControl.IDState);
		data.AddField("CT",OnlineGameControl.IDCity);

		// The current coin, gem and life totals go into both the payload and the checksum, so the
		// CHK concatenation must keep this field order.
		data.AddField("CO",coiGem.CoiFun);
		data.AddField("GM",coiGem.GemFun);
		data.AddField("LF",coiGem.LifFun);
		data.AddField("CHK",encrypt("<REGISTER_SALT_START>"+username+password+email+OnlineGameControl.IDState+OnlineGameControl.IDCity+coiGem.CoiFun+coiGem.GemFun+coiGem.LifFun+"<REGISTER_SALT_END>"));
		socket.Emit ("regusr", data);
	}


	public void register2(){
		if (Usernametext2.text.Length < 6) {
			jo.Call ("makeToast", "نام کاربری باید حداقل 6 حرف داشته باشد.");
			return;
		}
		if (Passwordtext2.text.Length < 6 || rePasswordtext2.text.Length < 6) {
			jo.Call ("makeToast", "رمز عبور باید حداقل 6 حرف داشته باشد.");
			return;
		}
		if (Passwordtext2.text != rePasswordtext2.text) {
			jo.Call ("makeToast", "رمز عبور باید با تکرارش برابر باشد.");
			return;
		}
		if(Emailtext2.text.Length>0){
			if(!EmailIsValid(Emailtext2.text)){
				jo.Call ("makeToast", "ایمیل وارد شده نامعتبر می باشد.");
				return;
			}
		}
		ShowWait = true;
		timewait = 0;
		username = Usernametext2.text;
		password = Passwordtext2.text;
		email = Emailtext2.text;
		JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
		data.AddField("US",Usernametext2.text);
		data.AddField("PW",Passwordtext2.text);
		data.AddField("EM",Emailtext2.text);
		data.AddField("OS",OnlineGameControl.IDState);
		data.AddField("CT",OnlineGameControl.IDCity);

		// Unlike register, this checksum adds OnlineGameControl.username, which is not a payload
		// field, and no coin, gem or life values are sent.
		data.AddField("CHK",encrypt("<REGISTER2_SALT_START>"+Usernametext2.text+Passwordtext2.text+Emailtext2.text+OnlineGameControl.IDState+OnlineGameControl.IDCity+OnlineGameControl.username+"<REGISTER2_SALT_END>"));
		socket.Emit ("regusr2", data);
	}

	public void registerGuest(){
		ShowWait = true;
		timewait = 0;
		JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
		data.AddField("CO",coiGem.CoiFun);
		data.AddField("GM",coiGem.GemFun);
		data.AddField("LF",coiGem.LifFun);
		// Guest registration sends only the totals and runs no input checks.
		data.AddField("CHK",encrypt("<GUEST_SALT_START>"+coiGem.CoiFun+coiGem.GemFun+coiGem.LifFun+"<GUEST_SALT_END>"));
		socket.Emit ("regust", data);
	}

	public void login(){
		if (Usernamelogtext.text.Length<6) {
			jo.Call ("makeToast", "نام کاربری باید حداقل 6 حرف داشته باشد.");
			return;
		}
		if (Passwordlogtext.text.Length < 6) {
			jo.Call ("makeToast", "رمز عبور باید حداقل 6 حرف داشته باشد.");
			return;
		}
		ShowWait = true;
		timewait = 0;
		username = Usernamelogtext.text;
		password = Passwordlogtext.text;
		JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
		data.AddField("US",username);
		data.AddField("PW",password);
		data.AddField("CHK",encrypt("<LOGIN_SALT_START>"+username+password+"<LOGIN_SALT_END>"));
		socket.Emit ("logusr", data);
	}

	public void changePassword(){
		// The old password is compared with the locally stored coiGem.passwordFun before anything
		// is sent.
		if (passOldtext.text != coiGem.passwordFun) {
			jo.Call ("makeToast", "رمز وارد شده اشتباه می باشد.");
			return;
		}
		if(passNewtext.text.Length<6 || rePassNewtext.text.Length<6){
			jo.Call ("makeToast", "رمز عبور باید حداقل 6 حرف داشته باشد.");
			return;
		}
		if(passNewtext.text != rePassNewtext.text){
			jo.Call ("makeToast", "رمز عبور جدید باید با تکرارش برابر باشد.");
			return;
		}
		string tmpold = passOldtext.text;
		password = passNewtext.text;
		ShowWait = true;
		timewait = 0;
		JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
		data.AddField("OPW",tmpold);
		data.AddField("PW",password);
		data.AddField("CHK",encrypt("<CHANGEPASS_SALT_START>"+tmpold+password+OnlineGameControl.username+"<CHANGEPASS_SALT_END>"));
		socket.Emit ("ChPS", data);
	}

	public void recoveryEmail(){
		// No wait panel is shown for recovery. The length test rejects strings shorter than 8
		// before the regex runs.
		if(Emailrecoverytext.text.Length<8 || !EmailIsValid(Emailrecoverytext.text) ){
			jo.Call ("makeToast", "ایمیل وارد شده نامعتبر می باشد.");
			return;
		}
		username = Usernamelogtext.text;
		password = Passwordlogtext.text;
		JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
		data.AddField("EM",Emailrecoverytext.text);
		data.AddField("CHK",encrypt("<RECOVERY_SALT_START>"+Emailrecoverytext.text+"<RECOVERY_SALT_END>"));
		socket.Emit ("recEml", data);
	}

	public static bool EmailIsValid(string email)
	{
		string expression = "\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*";
		if (Regex.IsMatch(email, expression))
		{
			if (Regex.Replace(email, expression, string.Empty).Length == 0)
			{
				return true;
			}
		}
		return false;
	}

	IEnumerator refreshScene(){
		// Once started as a coroutine, this reloads the main online scene after 30 seconds.
		yield return new WaitForSeconds(30);
		SceneManager.LoadScene("CS_MainOnline");
	}

	private void reConnectServer(){
		if(allowReconnect){
			// Attempts are allowed while countReconnect is 0 to 3, so at most four re-login emits
			// go out; the fifth call reloads the scene instead. The counter is not reset here.
			if(countReconnect<4){
				countReconnect++;
				// Re-login uses the stored coiGem credentials, not the input fields.
				username = coiGem.usernameFun;
				password = coiGem.passwordFun;
				JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
				data.AddField("US",username);
				data.AddField("PW",password);
				data.AddField("CHK",encrypt("<RELOGIN_SALT_START>"+username+password+"<RELOGIN_SALT_END>"));
				socket.Emit ("ReLgUs", data);
				StartCoroutine(reConnectServerCheck());
			} else {
				SceneManager.LoadScene("CS_MainOnline");
			}
		}
	}

	private IEnumerator reConnectServerCheck(){
		yield return new WaitForSeconds (20);
		// If typeError is still positive after 20 seconds, the attempt counts as failed and
		// another one is made toward the limit.
		if (typeError > 0) {
			reConnectServer();
		}
	}
}
