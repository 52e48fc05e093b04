/*
 * Keeps the level and game type for recordings and, on Android, checks storage, camera and
 * microphone permissions before telling the ui object whether recording may be enabled.
 * askPermission checks storage, then askCamera and askMic check in turn. The first permission
 * found missing triggers a request through PermissionsManager and ends the chain, leaving the
 * enable or disable decision to HandleActionPermissionsRequestCompleted. Of the ReplayKit
 * handlers, one detaches itself and one discards the current recording.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SA.Common.Pattern;


public class Recording : MonoBehaviour {
	public bool recordingReady;
	public GameObject ui;
	public string current_level = "1-1";
	public string current_gametype = "world";
	/// <summary>
	/// Reset to 0 by askPermission and raised only when storage is already granted.
	/// </summary>
	public int permisisions_granted;
	private const string STORAGE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";
	private const string CAMERA_PERMISSION = "android.permission.CAMERA";
	private const string AUDIO_PERMISSION = "android.permission.RECORD_AUDIO";

	void Start() {
		

	}

	public void OnReadyForRecording(bool enabled) {
		if(enabled) {
				// Only ever sets the flag; a false argument leaves an earlier true in place.
				recordingReady = true;
		}
	}
		
	public void setGameType(string type){
		current_gametype = type;
	}

	public void setLevel(string lvl){
		current_level = lvl;
	}

	public void showRecording() {
		
	}

	public void startRecording() {

	}

	//Stop Recording
	public void StopRecording(int score) {
	}

	public void cancelRecording() {
	}

	//Discards Recording
	public void releaseRecording() {
	}

	private void  HandleActionRecordInterrupted(SA.Common.Models.Error error)  {
	}
	
	private  void   HandleActionRecordStoped(SA.Common.Models.Result res)  {
	}

	private  void   HandleActionShareDialogFinished(ReplayKitVideoShareResult res)  {
	}
	
	private void  HandleActionRecordStarted(SA.Common.Models.Result res)  {
		// Detaches after the first start event, so later starts no longer call it.
		ISN_ReplayKit.ActionRecordStarted-= HandleActionRecordStarted;
	}
	
	private void  HandleActionRecorderDidChangeAvailability(bool IsRecordingAvaliable)  {
		// Any availability change, true or false, discards the current recording; the discard
		// handler is subscribed first so it hears the result.
		ISN_ReplayKit.ActionRecordDiscard+= HandleActionRecordDiscard;
		Singleton<ISN_ReplayKit>.Instance.DiscardRecording();
	}
	
	private  void   HandleActionRecordDiscard()  {
	}

	private void HandleActionPermissionsRequestCompleted(AN_GrantPermissionsResult res) {
		// Detaching first means each request's completion is handled only once.
		PermissionsManager.ActionPermissionsRequestCompleted-= HandleActionPermissionsRequestCompleted;
		UnityEngine.Debug.Log("HandleActionPermissionsRequestCompleted -- -Completed");

		//iterating with all checked permissions
		int found = 0;
		foreach(KeyValuePair<AN_Permission, AN_PermissionState> entry in res.RequestedPermissionsState) {
			// Compares the state's enum name as text, counting entries reported as
			// PERMISSION_GRANTED.
			if(entry.Value.ToString () == "PERMISSION_GRANTED"){
				found++;
			}
		}

		// Needs three granted entries; the storage request asks for three permissions, so all
		// three must be granted, and one denial sends disableAndroidRecording.
		if(found >= 3){
			ui.SendMessage("enableAndroidRecording");
		}else{
			ui.SendMessage("disableAndroidRecording");
		}
	}


	public void askPermission(){
		permisisions_granted = 0;

		bool result = PermissionsManager.IsPermissionGranted(AN_Permission.WRITE_EXTERNAL_STORAGE);
		if (result) {
			permisisions_granted++;
			askCamera();
		} else {
			PermissionsManager.ActionPermissionsRequestCompleted+= HandleActionPermissionsRequestCompleted;
			// When storage is missing, all three permissions are requested together and the camera
			// and mic checks are skipped.
			Singleton<PermissionsManager>.Instance.RequestPermissions(new AN_Permission[] { AN_Permission.WRITE_EXTERNAL_STORAGE,AN_Permission.CAMERA,AN_Permission.RECORD_AUDIO });
		}
	}

	public void askCamera(){
		bool result = PermissionsManager.IsPermissionGranted(AN_Permission.CAMERA);
		if (result) {
			askMic();
		} else {
			PermissionsManager.ActionPermissionsRequestCompleted+= HandleActionPermissionsRequestCompleted;
			Singleton<PermissionsManager>.Instance.RequestPermissions(new AN_Permission[] { AN_Permission.CAMERA,AN_Permission.CAMERA });
		}
	}

	public void askMic(){
		bool result = PermissionsManager.IsPermissionGranted(AN_Permission.RECORD_AUDIO);
		if (result) {
			// Reached only when storage, camera and mic are all already granted, so recording is
			// enabled with no request shown.
			ui.SendMessage("enableAndroidRecording");
		} else {
			PermissionsManager.ActionPermissionsRequestCompleted+= HandleActionPermissionsRequestCompleted;
			Singleton<PermissionsManager>.Instance.RequestPermissions(new AN_Permission[] { AN_Permission.RECORD_AUDIO,AN_Permission.RECORD_AUDIO });
		}


	}

	public void checkStorage(){
		
	}

	public void checkCamera(){

	}

	public void checkMic(){
	}



}
