/*
 * Holds the game's shared data: static tables for level star thresholds, coin rewards and upgrade
 * prices, and the serializable record of everything saved for the player. GameStatus wraps that
 * record and writes it through the save manager. Per-car values such as armour and weapon level
 * live in arrays indexed by currentCar, and the GameStatus properties read and write the entry for
 * the selected car. LoadGameStatus must run before any save, because it supplies the save manager.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.EventSystems;

public class Enums {
	/// <summary>
	/// Thirty rows of three non-decreasing thresholds, the same count as the thirty entries of
	/// starsOnEachLevel.
	/// </summary>
	public static int[,] starsLimits = new int[,]{{65,71,78},{51,57,67},{62,70,74},{69,74,78},{75,83,89},{46,55,65},{65,70,77},{68,72,77},{78,82,85},{85,90,95},{55,60,65},{50,55,58},{60,65,68},{60,65,70},{63,67,71},{62,66,70},{63,69,73},{66,75,85},{66,75,85},{65,65,68},{65,75,85},{68,72,82},{65,75,85},{65,75,85},{65,75,85},{70,75,85},{65,70,80},{67,72,80},{72,78,84},{65,70,85}};
	public static int[,] coinsPerLevel = new int[3,5]{{100,150,200,250,100},{200,300,400,500,200},{500,600,700,800,500}};
	/// <summary>
	/// Rows are cars and columns are the upgrade being bought, since GarageController reads
	/// prices[currentCar, level]. For car 1 at weapon level 0, the next weapon costs 1000 and the
	/// one after costs 1200.
	/// </summary>
	public static int[,] weaponPrices = new int[3,2] { { 350, 450 }, { 1000, 1200 }, { 1900, 2400 } };
    public static int[,] armorPrices = new int[3, 2] { { 500, 600 }, { 1200, 1500 }, { 2400, 3100 } };
}

public class GameStatus {
	public SavedProperties savedProperties;
	public int currentArmor { 
		get { return savedProperties.currentArmor[savedProperties.currentCar]; }
		// Each assignment saves the whole record right away, so every set is a write to storage.
		set {
			savedProperties.currentArmor[savedProperties.currentCar] = value;
			SaveGameStatus(); } 
	}
	public int currentWeapon { 
		get { return savedProperties.currentWeapon[savedProperties.currentCar]; }
		set { 			
			savedProperties.currentWeapon[savedProperties.currentCar] = value; 
			SaveGameStatus(); 	}
	}
	private ISave<SavedProperties> saveManager;	
	
	public void LoadGameStatus(SavedProperties _savedProperties) {
		savedProperties = _savedProperties;
		saveManager = GameManager.Instance.GetSaveManager();
	}
	
	public void SaveGameStatus() {
		saveManager.Save(savedProperties);
	}	   
}
[System.Serializable]
public class SavedProperties {
	public int currentLevel = 1;
	public int levelsDone;
	public int currentCar;
	public bool world2Unlocked;
	public bool world3Unlocked;
	public float health = 100;
	public float shield;
	public int coins;
	public int showAdsNumber = -1;
	public bool musicOn = true;
	public bool soundOn = true;
	public int gasPointsOwned = 5;
	public bool qualityHigh = true;
	public bool qualityOverwritten;
	public bool vibrationOn;
	public bool hasBoughtSomething;
	public bool storyWasShowed;
	public SuportedLanguages lang;
	public bool liked;
	public bool followed;
	public bool rated;
	/// <summary>
	/// One upgrade level per car, from 0 to 2, indexed by currentCar. The garage treats 2 on both
	/// armour and weapon as fully upgraded.
	/// </summary>
	public int[] currentArmor = new int[3];
	public int[] currentWeapon = new int[3];
	public int levelToRate = 5;
	public int lastChouJiangTime = -1;
	public bool isTutorial = true;
	public int lastVideoCoins = -1;
	public bool isXinShou = true;
	public byte[] starsOnEachLevel = new byte[30];
	public byte[] billBuyed = new byte[13];
	public string youBa = string.Empty;
	public string pushXianShi = string.Empty;
	public int totalMinigunBullet = 0;
	public int totalShotgunBullet = 0;
	public int totalRocketFiered = 0;
	public int totalMortarFiered = 0;
	public int totalFrontFlip = 0;
	public int totalBackFlip = 0;
	public int totalMissileDestroy = 0;
	public int totalRepaired = 0;
	public int totalCoinsSpend = 0;
	public int totalRefill = 0;
	public float timeInAir = 0;
	public int cjcs;
	public int countVideoCoins;
	public bool removeAd;
	public int lvCompleteNum;
	public bool showAD;
	public int tenCoins;
}
public class SpecialSounds
{
	public string name;
	public AudioSource audioSource;
	public SpecialSounds(string _name,AudioSource _audioSource =null)
	{name = _name;
	audioSource = _audioSource;}
}
