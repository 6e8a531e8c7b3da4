// Stand-in for Vuforia (outside code, the AR camera device): CameraDevice keeps its focus mode and
// direction, starts on the back camera, and prints each call it gets, as a device log would.
using System;

namespace Vuforia
{
	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

		public enum CameraDirection { CAMERA_BACK, CAMERA_FRONT }

		public static CameraDevice Instance { get; } = new CameraDevice();

		FocusMode focusMode = FocusMode.FOCUS_MODE_NORMAL;
		CameraDirection direction = CameraDirection.CAMERA_BACK;

		static void Print(string call) { Console.WriteLine("[vuforia] " + call); }

		public bool SetFocusMode(FocusMode mode)
		{
			focusMode = mode;
			Print("SetFocusMode(" + mode + ")");
			return true;
		}

		public CameraDirection GetCameraDirection() { return direction; }

		public bool Init(CameraDirection cameraDirection)
		{
			direction = cameraDirection;
			Print("Init(" + cameraDirection + ")");
			return true;
		}

		public bool Deinit()
		{
			Print("Deinit()");
			return true;
		}

		public bool Start()
		{
			Print("Start()");
			return true;
		}

		public bool Stop()
		{
			Print("Stop()");
			return true;
		}
	}
}
