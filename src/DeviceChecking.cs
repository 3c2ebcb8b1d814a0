/*
 * Picks the saved quality setting from a short startup frame-time test backed by a hardware score.
 * After a 0.2 s delay and two skipped frames, Update sums the time of 60 frames, then disables
 * itself and calls Calculate. If the player has overwritten the quality, Calculate leaves it
 * alone. Otherwise it sets qualityHigh from the measured time, and in the middle band it falls
 * back to GetGrade and HasHighEndGPU.
 */
using UnityEngine;
using System;

public class DeviceChecking : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("WaitAndStartFPSCount", 0.2f);
	}

	bool startFPS = false;

	void WaitAndStartFPSCount(){
		startFPS  = true;
	}

	int delayedFrames = 2;
	float totalTime = 0f;
	int fpscounted = 0;

	// Update is called once per frame
	void Update () {
		if (!startFPS) {
			return;		
		}

		if (delayedFrames > 0) {
			delayedFrames--;
			return;
				}

		totalTime += Time.deltaTime;
		fpscounted++;

		// The 60th timed frame ends the test. Disabling the component stops Update, so Calculate
		// runs once.
		if (fpscounted > 59) {
			this.enabled = false;
			Calculate();
		}
	}

	/// <summary>
	/// Calculates value using The average performance test
	/// </summary>
	private void Calculate(){

		int score = GetGrade();
		bool hasHighEndGPU = HasHighEndGPU();

		GameStatus gameStatus = GameManager.Instance.GetGameStatus ();
		if (!gameStatus.savedProperties.qualityOverwritten) {
			// 60 frames in under 2 s means above 30 fps and sets high quality; over 2.3 s means
			// below about 26 fps and sets low. In between, a grade above 8 together with a
			// high-end GPU decides.
			if (totalTime < 2f) {
				gameStatus.savedProperties.qualityHigh = true;
			} else if (totalTime > 2.3f) {
				gameStatus.savedProperties.qualityHigh = false;
			} else {
				gameStatus.savedProperties.qualityHigh = score > 8 && hasHighEndGPU;
			}

			gameStatus.SaveGameStatus();
		}

	}

	private bool HasHighEndGPU(){
		var hasHighGPU = false;
		var deviceMemory = GetNumberFromString( SystemInfo.graphicsDeviceName );
		// A graphics name whose number is 20 or less is treated as 10000, which passes every
		// vendor threshold below.
		if (deviceMemory <= 20) { deviceMemory = 10000; }
		if (SystemInfo.deviceType == DeviceType.Console || SystemInfo.deviceType == DeviceType.Desktop) { return true; }
		if (SystemInfo.graphicsDeviceVendor.IndexOf( "Imagination" ) >= 0) { hasHighGPU = deviceMemory > 540; }
		else if (SystemInfo.graphicsDeviceVendor.IndexOf( "Qualcom" ) >= 0) { hasHighGPU = deviceMemory > 205; }
		else if (SystemInfo.graphicsDeviceVendor.IndexOf( "ARM" ) >= 0) { hasHighGPU = deviceMemory > 300; }
		else if (SystemInfo.graphicsDeviceVendor.IndexOf( "Broadcom" ) >= 0) { hasHighGPU = deviceMemory > 2763; }
		else if (SystemInfo.graphicsDeviceVendor.IndexOf( "NVIDIA" ) >= 0) { return true; }
		else { hasHighGPU = false;}
		hasHighGPU = true;
		return hasHighGPU;
	}

	private int GetGrade(){
		var grade = 0;
		
		// Memory bands set the base score, which later checks adjust. With 2048 MB, 4 cores and
		// shadow support: base 10, +2 for at least 300 MB, +4 for the cores and +3 for shadows
		// gives 19 before the graphics adjustments.
		if (SystemInfo.systemMemorySize >= 1024){grade = 10;}
		if (SystemInfo.systemMemorySize < 400){grade = -10;}
		if (SystemInfo.systemMemorySize > 400 && SystemInfo.systemMemorySize <= 550){grade = 2;}
		if (SystemInfo.systemMemorySize > 550 && SystemInfo.systemMemorySize <= 700){grade = 4;}
		if (SystemInfo.systemMemorySize > 700 && SystemInfo.systemMemorySize <  1024){grade = 6;}
		if (SystemInfo.systemMemorySize >= 300){grade =  grade + 2;}
		if (SystemInfo.systemMemorySize < 170){grade = -1;}
		
		if (SystemInfo.processorCount == 1){grade = grade - 3;}
		if (SystemInfo.processorCount >= 3){ grade = grade + SystemInfo.processorCount;}		
		if (SystemInfo.supportsShadows){ grade = grade + 3;}
		
		if (SystemInfo.npotSupport == NPOTSupport.Restricted){grade = grade - 3;}
		if (SystemInfo.npotSupport == NPOTSupport.None){grade = grade - 6;}
		
		var deviceOpenGL = GetNumberFromString( SystemInfo.graphicsDeviceVersion );
		if (deviceOpenGL >= 3){grade = grade + 2;}
		if (deviceOpenGL == 1){grade = grade - 2;}
		
		if (SystemInfo.maxTextureSize < 4000){grade = grade - 2;}
		else if (SystemInfo.maxTextureSize > 5000){grade = grade + 2;}
		
		if (SystemInfo.graphicsShaderLevel < 30){grade = grade - 3;}
		else if (SystemInfo.graphicsShaderLevel >= 40){grade = grade + 3;}
		return grade;
	}

	public static int getAPIFromString( string operatingSystem){
		int startPosition = operatingSystem.IndexOf("API-");
		if (startPosition == -1) {
			return -1;		
				}


		// Reads the two characters after "API-", so "API-21" gives 21. Fewer than two following
		// characters make Substring throw, and a non-numeric pair returns -1.
		string apiLevel = operatingSystem.Substring( startPosition + 4, 2);

		int result = 0;

		bool converted = Int32.TryParse(apiLevel, out result);

		if (converted) {
			return result;		
		}

		return -1;



	}

	private int GetNumberFromString( string stringToParse ) {
			var number = 0;
			string auxNumber = "";
			// Returns the first run of digits, so "GPU 540 x" gives 540. Index 0 is read first, so
			// the string must be non-empty, and a string without digits gives 0.
			bool hasStarted = char.IsDigit(stringToParse[0]);
		for ( int i = 0; i < stringToParse.Length; i++ )
		{
			if ( char.IsDigit(stringToParse[i]) ) {
				if (hasStarted) {
					auxNumber+=stringToParse[i];
					} else {
						auxNumber = stringToParse[i].ToString();
						hasStarted = true;
					}
			} else {
				if (hasStarted) {break;}
			}
		}
		Int32.TryParse( auxNumber, out number );
		return number;
	}

}
