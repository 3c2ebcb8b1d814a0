/*
 * Shows the weapon and armor parts of the car that match the player's current levels in
 * GameStatus. After the first frame ends, it walks the whole child tree and switches parts on or
 * off by the level digit at the end of each name.
 */
using UnityEngine;
using System.Collections;

public class UpgradeCar : MonoBehaviour {
    int weapon = 0;
    int armor = 0;

    GameStatus gameStatus;

    void Start() {
        StartCoroutine(Initialize());
    }

    IEnumerator Initialize() {
        yield return new WaitForEndOfFrame();
        RefreshUpgrades();
    }

    public void RefreshUpgrades() {
        gameStatus = GameManager.Instance.GetGameStatus();
        weapon = gameStatus.currentWeapon;
        armor = gameStatus.currentArmor;
        ActivateCurrentUpgrades(transform);
    }

    private void ActivateCurrentUpgrades(Transform currentParent) {
        foreach(Transform child in currentParent) {
            if(child.name.Contains("Weapon")) {
                // Only the last character is parsed, so a part named Weapon3 is level 3 and is
                // shown when the weapon level is 3 or more; a name ending in a non-digit throws a
                // FormatException.
                int level = int.Parse(child.name.Substring(child.name.Length - 1));
                child.gameObject.SetActive(level <= weapon);
            }
            if(child.name.Contains("Armor")) {
                int level = int.Parse(child.name.Substring(child.name.Length - 1));
                child.gameObject.SetActive(level <= armor);
            }

            if(child.childCount > 0)
                ActivateCurrentUpgrades(child);
        }
    }
}
