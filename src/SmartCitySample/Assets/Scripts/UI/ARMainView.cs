/*
 * The main AR toolbar. Each button maps to one action: quit, continuous autofocus, reset the
 * model, switch between front and back camera, mute the model's sound, record video, or publish
 * events that open the help and share views. Video recording toggles RuntimeInfo.isRecordVideo. It
 * also hides or shows all UI through an event, blinks a red-dot tween and drives Everyplay. When
 * recording stops, it copies the recorded file into persistent storage. isMute is the only toggle
 * state kept in this view; the recording state lives in the shared RuntimeInfo.
 */
using UnityEngine;
using System;
using Vuforia;
using System.IO;
using System.Linq;


public class ARMainView : BaseUI {
	
	private UISprite _SprGoBack;
	private UISprite _SprFocus;
	private UISprite _SprReset;
	private UISprite _SwitchCamera;
	private UISprite _SprBGM;
	private UISprite _SprVideo;
	private UISprite _SprHelp;
	private UISprite _SprTakePicture;

	/// <summary>
	/// A blinking indicator, active only while recording.
	/// </summary>
	private TweenAlpha _TweenAlpha_SprHongDian;

	/// <summary>
	/// Tracks the last volume sent: true after SetVolume 0, false after SetVolume 1.
	/// </summary>
	private bool isMute = false;
	
	public ARMainView(string assetPath) : base (assetPath, false) {
		
	}
	
	protected override void Init() {
		base.Init ();
		_SprGoBack = this.GetComponentByName<UISprite>("SprGoBack");
		_SprFocus = this.GetComponentByName<UISprite>("SprFocus");
		_SprReset = this.GetComponentByName<UISprite>("SprReset");
		_SwitchCamera = this.GetComponentByName<UISprite>("SwitchCamera");
		_SprBGM = this.GetComponentByName<UISprite>("SprBGM");
		_SprVideo = this.GetComponentByName<UISprite>("SprVideo");
		_SprHelp = this.GetComponentByName<UISprite>("SprHelp");
		_SprTakePicture = this.GetComponentByName<UISprite>("SprTakePicture");
		_TweenAlpha_SprHongDian = this.GetComponentByName<TweenAlpha>("SprHongDian");
	}
	
	protected override void InitEvent() {
		base.InitEvent ();
		UIEventListener.Get (_SprGoBack.gameObject).onClick += OnSprGoBackClick;
		UIEventListener.Get (_SprFocus.gameObject).onClick += OnSprFocusClick;
		UIEventListener.Get (_SprReset.gameObject).onClick += OnSprResetClick;
		UIEventListener.Get (_SwitchCamera.gameObject).onClick += OnSprSwitchCameraClick;
		UIEventListener.Get (_SprBGM.gameObject).onClick += OnSprBGMClick;
		UIEventListener.Get (_SprVideo.gameObject).onClick += OnSprVideoClick;
		UIEventListener.Get (_SprHelp.gameObject).onClick += OnSprHelpClick;
		UIEventListener.Get (_SprTakePicture.gameObject).onClick += OnSprTakePictureClick;
	}
	
	protected override void RemoveEvent() {
		base.RemoveEvent ();
		UIEventListener.Get (_SprGoBack.gameObject).onClick -= OnSprGoBackClick;
		UIEventListener.Get (_SprFocus.gameObject).onClick -= OnSprFocusClick;
		UIEventListener.Get (_SprReset.gameObject).onClick -= OnSprResetClick;
		UIEventListener.Get (_SwitchCamera.gameObject).onClick -= OnSprSwitchCameraClick;
		UIEventListener.Get (_SprBGM.gameObject).onClick -= OnSprBGMClick;
		UIEventListener.Get (_SprVideo.gameObject).onClick -= OnSprVideoClick;
		UIEventListener.Get (_SprHelp.gameObject).onClick -= OnSprHelpClick;
		UIEventListener.Get (_SprTakePicture.gameObject).onClick -= OnSprTakePictureClick;
	}
	
	
	//===============EVENT=================
	private void OnSprGoBackClick(GameObject go){
		Logger.Log(">>>OnSprGoBackClick ...");
		Application.Quit();
	}
	
	private void OnSprFocusClick(GameObject go){
		// Sets continuous autofocus every time it is clicked; nothing switches it back.
		CameraDevice.Instance.SetFocusMode (CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
	}
	
	private void OnSprResetClick(GameObject go){
		Singleton<ModelControl>.Instance.ResetObject ();
	}
	
	private void OnSprSwitchCameraClick(GameObject go){
		SwitchCamera ();
	}
	
	private void OnSprBGMClick(GameObject go){
		if (!isMute) {
			isMute = true;
			// A grey tint marks the muted state, and white marks sound on.
			_SprBGM.color = new Color(0.5f,0.5f,0.5f);
			// SendMessage calls SetVolume by name on the components of the model root.
			Singleton<EntityInfo>.Instance.ModelRootObject.SendMessage("SetVolume",0.0f);
		} else {
			isMute = false;
			_SprBGM.color = new Color(1f,1f,1f);
			Singleton<EntityInfo>.Instance.ModelRootObject.SendMessage("SetVolume",1.0f);
		}
	}
	
	private void OnSprVideoClick(GameObject go){
		if(!Singleton<RuntimeInfo>.Instance.isRecordVideo){
			Singleton<RuntimeInfo>.Instance.isRecordVideo = true;
			// isUIHide is set before the publish because the same ARUI_ALL_HIDE event both hides
			// and shows the UI. Listeners tell which one from the flag.
			Singleton<RuntimeInfo>.Instance.isUIHide = true;
			GamePublisher.Publish(EventConst.ARUI_ALL_HIDE,this);
			PlayHongDianAni();
			Everyplay.StartRecording();
		}else{
			Singleton<RuntimeInfo>.Instance.isRecordVideo = false;
			Singleton<RuntimeInfo>.Instance.isUIHide = false;
			GamePublisher.Publish(EventConst.ARUI_ALL_HIDE,this);
			StopHongDianAni();
			// Recording is stopped before SaveScreenVideo looks for the file it produced.
			Everyplay.StopRecording();
			SaveScreenVideo();
		}
	}
	
	private void OnSprHelpClick(GameObject go){
		GamePublisher.Publish (EventConst.ARUI_HELP_VIEW_SHOW, this);
	}

	private void OnSprTakePictureClick(GameObject go){
		GamePublisher.Publish (EventConst.ARUI_SHARE_VIEW_SHOW, this);
	}


	private void PlayHongDianAni(){
		_TweenAlpha_SprHongDian.gameObject.SetActive (true);
		_TweenAlpha_SprHongDian.enabled = true;
	}
	
	private void StopHongDianAni(){
		_TweenAlpha_SprHongDian.gameObject.SetActive (false);
		_TweenAlpha_SprHongDian.enabled = false;
	}

	/// <summary>
	/// Searches temporaryCachePath and all its subfolders for a file named screen-0.mp4. It copies
	/// the first match to persistentDataPath under a name built from the current time. If nothing
	/// matches, nothing is saved and no toast appears. Any IO error, including an existing
	/// destination file, is caught and logged.
	/// </summary>
	private void SaveScreenVideo(){
		try {
			string filePath  = Application.temporaryCachePath;
			if(Directory.Exists(filePath)){
				string[] allFilePath = Directory.GetFiles(filePath,"screen-0.mp4",SearchOption.AllDirectories);
				if(allFilePath != null && allFilePath.Length>=1){
					string sourceFilePath = allFilePath[0];
					string destFilePath = Application.persistentDataPath+"/"+DateTime.Now.ToString("yyyyMMddmmHHss")+".mp4";
					File.Copy(sourceFilePath,destFilePath);
					Debug.Log(">>>New Video Save Ok!"+destFilePath);
					Singleton<AndroidManager>.Instance.showToast("成功保存视频");
				}
			}else{
				Debug.Log(">>>Filepath Not Found:"+filePath);
			}
		}catch(Exception e){
			Debug.Log(">>>SaveScreenVideo:"+e.Message);
		}
	}

	/// <summary>
	/// Only logs, and copies nothing. It walks each top-level folder under persistentDataPath,
	/// skips any whose path contains "snapshots" in any letter case, and logs every file beneath
	/// the others.
	/// </summary>
	private void SaveScreenVideo4IOS(){
		try {
			string filePath  = Application.persistentDataPath;
			if(Directory.Exists(filePath)){
				string[] allFirstDirPath = Directory.GetDirectories(filePath,"*",SearchOption.TopDirectoryOnly);
				if(allFirstDirPath != null){
					foreach(string firstDirPath in allFirstDirPath){
						if(firstDirPath.ToLower().Contains("Snapshots".ToLower())){
							continue;
						}else{
							Logger.Log(">>>SaveScreenVideo4IOS firstDir:"+firstDirPath);
							string[] allSecondDirPath = Directory.GetFiles(firstDirPath,"*",SearchOption.AllDirectories);
							if(allSecondDirPath != null){
								foreach(string secondDirPath in allSecondDirPath){
									Logger.Log(">>>SaveScreenVideo4IOS secondDir:"+secondDirPath);
								}
							}
						}
					}
				}				
			}else{
				Debug.Log(">>>Filepath Not Found:"+filePath);
			}
		}catch(Exception e){
			Debug.Log(">>>SaveScreenVideo:"+e.Message);
		}
	}
	
	private void SwitchCamera(){
		Singleton<AndroidManager>.Instance.showToast ("切换摄像头");
		// The camera is stopped and deinitialised, initialised with the other direction, then
		// started again. A direction other than back or front is only logged.
		CameraDevice.CameraDirection currDirection = CameraDevice.Instance.GetCameraDirection ();
		if (currDirection == CameraDevice.CameraDirection.CAMERA_BACK) {
			CameraDevice.Instance.Stop ();
			CameraDevice.Instance.Deinit ();
			CameraDevice.Instance.Init (CameraDevice.CameraDirection.CAMERA_FRONT);
			CameraDevice.Instance.Start ();
		} else if (currDirection == CameraDevice.CameraDirection.CAMERA_FRONT) {
			CameraDevice.Instance.Stop ();
			CameraDevice.Instance.Deinit ();
			CameraDevice.Instance.Init (CameraDevice.CameraDirection.CAMERA_BACK);
			CameraDevice.Instance.Start ();
		} else {
			Logger.Log (">>>OnBtnSwitchCameraClick Unkown Direction:"+currDirection);
		}
	}
}
