/*
 * A breakable obstacle: bullets wear down its life through ObjectHit, while contact with a
 * Player-tagged collider breaks it at once and damages the car. Breaking it disables its collider,
 * destroys it, starts the TriggerData sequence on its parent and raises the static onObjectDestroy
 * event.
 */
using System;
using UnityEngine;
using System.Collections;

public class TriggerEvent : MonoBehaviour
{
    public int objectLife = 10;
    public int objectLifeTemp;
    public float damage = 10;
    private TriggerData triggerData;
    private GenericCar player;

    public delegate void ObjectDestroy();
    public static event ObjectDestroy onObjectDestroy;

    void Start()
    {
        // Unless the parent's name contains "++", the inspector life is replaced with 20. Example:
        // with 20 life and the bullet's damage of 5, the fourth hit breaks it.
        if (!transform.parent.gameObject.name.Contains("++"))
        {
            objectLife = 20;
        }

        objectLifeTemp = objectLife;
        StartCoroutine(Initialize());
    }

    IEnumerator Initialize()
    {
        // Waits to the end of the first frame before looking up the car, then tries the saved
        // index and MainCar0 to MainCar2 in turn until one is found.
        yield return new WaitForEndOfFrame();
        GameObject playerGo = GameObject.Find("MainCar" + GameManager.Instance.GetGameStatus().savedProperties.currentCar);
        if (playerGo == null)
        {
            for (int i = 0; i < 3; ++i)
            {
                if (!playerGo)
                    playerGo = GameObject.Find(("MainCar" + i));
            }
        }

        if (playerGo == null)
        {
            Debug.Log("acuma sigur nu-i nici o masina in scena");
            Debug.Break();
        }
        player = playerGo.GetComponent<GenericCar>();
    }

    public static void TriggerObjectDestroyEvent()
    {
        if (onObjectDestroy != null)
        {
            onObjectDestroy();
        }
    }

    public void ObjectHit(int damage)
    {
        // A life of 0 or less stops further hits, so the obstacle breaks only once.
        if (objectLife <= 0)
            return;

        objectLife -= damage;
        if (objectLife <= 0)
        {
            // The collider is switched off at once because Destroy takes effect only at the end of
            // the frame; the parent lookup below still works in the meantime.
            transform.collider.enabled = false;
            Destroy(transform.gameObject);
            triggerData = transform.parent.GetComponent<TriggerData>();
            triggerData.ExecuteDynamicObject();
            TriggerObjectDestroyEvent();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            CameraManagerFollow.cameraShake = true;
            CameraManagerFollow.tempTimeForShake = CameraManagerFollow.timeForShake;
            transform.collider.enabled = false;
            Destroy(transform.gameObject);
            triggerData = transform.parent.GetComponent<TriggerData>();
            triggerData.ExecuteDynamicObject();
            // player is null if the contact happens before Initialize has finished; then the
            // contact does no damage.
            if (player != null)
                player.ApplyDamage(damage);
            WheelCar.flip = false;
            TriggerObjectDestroyEvent();
        }
    }
}
