/*
 * Drives a car each physics step and turns contact with the world into shield and life loss, which
 * are kept as statics on LevelController. FixedUpdate gets a UserInput either from the level's
 * input controller or, when autoAccelerate is set, from a PlayerInputController that InitializeCar
 * adds to this object. Move stores that input and runs the line-cast damage check unless the car
 * is already dead. InitializeCar has to finish before damage checks work, because CheckCollisions
 * uses the transforms it finds. Events report death, finish, life, shield, cooldowns and tutorial
 * steps; the life, shield and tutorial events are static, so their listeners are shared by every
 * car.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Subclasses can override Move, InitializeCar, SetDamagePoint and OnTriggerEnter, while the
/// damage, death and event logic stays in this base class.
/// </summary>
public abstract class GenericCar : MonoBehaviour, ICar {
    /// <summary>
    /// Holds the latest input given to Move; it is only written while the car is alive, so it keeps
    /// its last value after death.
    /// </summary>
    internal UserInput inputReader;
    
    protected Rigidbody carRigidbody = null;
    protected Transform centerOfMass = null;
    /// <summary>
    /// Counts seconds of line-cast contact; it grows for each hitting child in a step and goes back
    /// to zero when a child's line is clear.
    /// </summary>
    private float timeDamage = 0;
    protected Transform rayCastDamageOrigin = null;
    protected Transform rayCastDamageDestination = null;

    private Vector3 lifeTextPos;
    private Vector3 coinsTextPos;
    private Vector3 timeTextPos;
    private Vector3 XPTextPos;

    protected GameStatus gameStatus;
    /// <summary>
    /// The found flag and hit target are cleared together by ObjectForHitOutOftarget: on a
    /// TriggerEvent destroy, on reaching the finish and when the car is destroyed.
    /// </summary>
    internal bool objectFound;
    internal Transform objectForHit;

    /// <summary>
    /// Static, so it is shared by every car; Start resets it, and while it is true no other
    /// tutorial trigger reacts.
    /// </summary>
    public static bool tutorialTrigger = false;
    /// <summary>
    /// Must already be set when InitializeCar runs, because that is the only place the
    /// PlayerInputController used by FixedUpdate is added.
    /// </summary>
    public static bool autoAccelerate;
    private PlayerInputController playerInputController;
    #region Events

    public event CarIsDead onCarIsDead;
    public event FinishReached onFinishReached;
    public static event LifeChanged onLifeChanged;
    public static event ShieldChanged onShieldChanged;
    public event CooldownChanged onCooldownChanged;
    public event SecondCooldownChanged onSecondCooldownChanged;
    public static event NextTutorial onNextTutorial;

    #endregion Events

    #region MovementCode

    /// <summary>
    /// The base version ignores input once LevelController.carDead is set, so no more damage is
    /// applied after death.
    /// </summary>
    public virtual void Move(UserInput input) {
        if(!LevelController.carDead) {
            inputReader = input;
            CheckCollisions();
        }
    }

    #endregion MovementCode

    public void TriggerNextTutorialEvent(PopupNames popup) {
        if(onNextTutorial != null) {
            onNextTutorial(popup);
        }
    }

    //Called when the car is destroyed.
    public void TriggerCarIsDeadEvent() {
        if(onCarIsDead != null) {
            onCarIsDead();
        }
    }

    //Called when the car reaches its finish point.
    public void TriggerFinishReachedEvent() {
        if(onFinishReached != null) {
            onFinishReached();
        }
    }

    //Called when some kind of damage has been applied when the car is being moved.
    public static void TriggerLifeChangedEvent(float currentLife) {
        if(onLifeChanged != null) {
            onLifeChanged(currentLife);
        }
    }
    //Called when some kind of damage has been applied to the shield when the car is being moved.
    public static void TriggerShieldChangedEvent(float currentShield) {
        if(onShieldChanged != null) {
            onShieldChanged(currentShield);
        }
    }
    public void TriggerCooldownChangedEvent(float cooldown) {
        if(onCooldownChanged != null) {
            onCooldownChanged(cooldown);
        }
    }

    public void TriggerSecondCooldownChangedEvent(float secondCooldown) {
        if(onSecondCooldownChanged != null) {
            onSecondCooldownChanged(secondCooldown);
        }
    }

    /// <summary>
    /// Clears the shared tutorial flag, then runs setup as a coroutine because setup may wait
    /// several frames for child objects and the game status.
    /// </summary>
    private void Start() {
        tutorialTrigger = false;
        StartCoroutine(InitializeCar());
    }

    private void FixedUpdate() {
        // The branch picks the input source: the level's controller normally, or this object's own
        // controller in auto-accelerate mode.
        if(!autoAccelerate) { 
        // While the level or its input controller is missing, the step is skipped and the car
        // receives no input.
        if(LevelController.Instance != null && LevelController.Instance.GetPlayerInputController() != null) {
            Move(LevelController.Instance.GetPlayerInputController().GetInput());
        }
        }
        else {
            // The controller reference is not null-checked here; it comes from the first step of
            // InitializeCar.
            Move(playerInputController.GetInput());
        }
    }

    #region Unity

    /// <summary>
    /// Searches for all components necessary for the car's performance.
    /// </summary>
    /// <returns>The car.</returns>
    public virtual IEnumerator InitializeCar() {
        if(autoAccelerate)
        {
            playerInputController = gameObject.AddComponent<PlayerInputController>();
        }
        carRigidbody = transform.GetComponent<Rigidbody>();
        centerOfMass = transform.FindChild("CenterOfMass");
        // Moves the rigidbody's centre of mass to the CenterOfMass child's local position, which
        // changes how the car tips and rolls.
        carRigidbody.centerOfMass = centerOfMass.localPosition;

        rayCastDamageOrigin = transform.FindChild("RayCastDamageOrigin");
        // Retries once per frame and logs an error each time; the coroutine does not continue
        // until the child exists.
        while(rayCastDamageOrigin == null) {
            rayCastDamageOrigin = transform.FindChild("RayCastDamageOrigin");
            Debug.LogError("RayCastDamageOrigin Not Found");
            yield return null;
        }

        rayCastDamageDestination = transform.FindChild("RayCastDamageDestination");
        while(rayCastDamageDestination == null) {
            rayCastDamageDestination = transform.FindChild("RayCastDamageDestination");
            Debug.LogError("RayCastDamageDestination Not Found");
            yield return null;
        }

        gameStatus = GameManager.Instance.GetGameStatus();
        // Waits in the same way until the GameManager returns a game status.
        while(gameStatus == null) {
            Debug.LogError("gameStatus Not Found");
            gameStatus = GameManager.Instance.GetGameStatus();
            yield return null;
        }

        timeDamage = 0;
        // Subscribed only after every lookup succeeded; OnDestroy removes it so the static event
        // stops calling a destroyed car.
        TriggerEvent.onObjectDestroy += ObjectForHitOutOftarget;

    }

    private void OnDestroy() {
        TriggerEvent.onObjectDestroy -= ObjectForHitOutOftarget;
    }

    private void ObjectForHitOutOftarget() {
        objectFound = false;
        objectForHit = null;
    }

    //Constantly checks if the Raycasts have collided with anything
    private void CheckCollisions() {
        RaycastHit hit;

        // Each active child of the destination transform is one line end, and the lines are
        // checked one after another from the same origin.
        for(int i = 0; i < rayCastDamageDestination.childCount; i++) {
            if(rayCastDamageDestination.GetChild(i).gameObject.activeInHierarchy) {
                // The mask is the bitwise OR of the two named layers' bits, so only objects on
                // those layers count as contact.
                if(Physics.Linecast(rayCastDamageOrigin.position, rayCastDamageDestination.GetChild(i).position, out hit, 1 << LayerMask.NameToLayer("T4MObj") | 1 << LayerMask.NameToLayer("Default"))) {
                    timeDamage += Time.deltaTime;
                    // Damage is 15 per second scaled by the step time: with a 0.02 s fixed step
                    // each hitting child deals 0.3, so two hitting children deal 0.6 in one step.
                    ApplyDamage(15 * Time.deltaTime);
                    WheelCar.takeDamage = true;
                    WheelCar.flip = false;
                }
                else {
                    // With several children, the last active child checked decides the final
                    // values of timeDamage and takeDamage for the step.
                    timeDamage = 0;
                    WheelCar.takeDamage = false;
                }
            }
        }
    }

    //Applies the damage that the car receives when it collides with something.
    public void ApplyDamage(float damage) {
        // While the level has the car stopped, damage is ignored entirely.
        if(!LevelController.stopCar) {
            // The shield absorbs damage first: shield 10 and damage 4 leave the shield at 6 and
            // life untouched; shield 3 and damage 5 take 2 from life and empty the shield.
            if(LevelController.carShield > 0) {
                if(LevelController.carShield >= damage) {
                    LevelController.carShield -= damage;
                    TriggerShieldChangedEvent(LevelController.carShield);
                }
                else {
                    LevelController.carLife -= (damage - LevelController.carShield);
                    TriggerLifeChangedEvent(LevelController.carLife);
                    LevelController.carShield = 0;
                    TriggerShieldChangedEvent(LevelController.carShield);
                }
            }
            else {
                LevelController.carLife -= damage;
                TriggerLifeChangedEvent(LevelController.carLife);
            }

                // Death is checked after either branch, so a hit that breaks the shield and takes
                // life below zero kills at once. carDead stops this from running twice.
                if(LevelController.carLife <= 0 && !LevelController.carDead) {
                    LevelController.carDead = true;

                    // Pauses the game and calls pay(13) on the Billing component of the
                    // ScriptsHolder object; the car is not destroyed here, and Dead and Relive are
                    // the methods in this class that call ResumeGame.
                    GameObject scriptsHolder = GameObject.Find("ScriptsHolder");
                    Billing comp = scriptsHolder.GetComponent<Billing>();
                    LevelController.Instance.PauseGame();
                    comp.pay(13);
                }
        }
    }

    /// <summary>
    /// Resumes the game, marks the car dead, notifies listeners and then blows the car apart, in
    /// that order.
    /// </summary>
    public void Dead()
    {
        LevelController.Instance.ResumeGame();
        LevelController.carDead = true;
        TriggerCarIsDeadEvent();
        DestroyCar();
    }

    /// <summary>
    /// Restores life to 100 and sets the car upright by zeroing its local rotation; shield and
    /// position stay as they are.
    /// </summary>
    public void Relive()
    {
        LevelController.Instance.ResumeGame();
        LevelController.carDead = false;
        LevelController.carLife = 100;
        TriggerLifeChangedEvent(LevelController.carLife);
        Vector3 angles = Vector3.zero;
        transform.localEulerAngles = angles;
    }

    //Destroys the car and generates an explosion.
    private void DestroyCar() {
        ObjectForHitOutOftarget();
        Debug.Log("DestroyCar");
        // WheelColliders, Wheels and BodyCollider are looked up by name across the whole scene,
        // not only under this car.
        Destroy(GameObject.Find("WheelColliders"));
        GameObject wheels = GameObject.Find("Wheels");

        // Moving the wheels to the car's parent lets them fly apart on their own once each wheel
        // gets its own Rigidbody.
        wheels.transform.parent = this.transform.parent;
        for(int i = wheels.transform.childCount - 1; i >= 0; i--) {
            // Random.Range with ints leaves out the upper bound, so each wheel gets a force from
            // 1000 to 1999.
            wheels.transform.GetChild(i).gameObject.AddComponent<Rigidbody>().AddExplosionForce(Random.Range(1000, 2000), transform.position, 10, 6);
        }
        this.GetComponent<Rigidbody>().AddExplosionForce(100000, transform.position, 10, 6);
        // The explosion prefab is loaded from Resources and placed at the body collider's
        // position.
        GameObject clone = Instantiate(Resources.Load("Explosions/Explosion_Fire")) as GameObject;
        clone.transform.position = GameObject.Find("BodyCollider").transform.position;
    }

    /// <summary>
    /// Only fetches the rigidbody and centre-of-mass transform again; unlike InitializeCar it does
    /// not apply the centre of mass.
    /// </summary>
    public virtual void SetDamagePoint() {
        carRigidbody = transform.GetComponent<Rigidbody>();
        centerOfMass = transform.FindChild("CenterOfMass");
    }

    //When the car collides with a trigger box it will detect what kind of collision has happened.
    //It can be a death event or the finish level event.
    public virtual void OnTriggerEnter(Collider other) {
        // Unity still sends trigger messages to a disabled script, so this check is what stops a
        // disabled car from reacting.
        if(enabled) {
            if(other.tag == "Finish") {
                // Turning the finish collider off means the finish event fires once.
                other.enabled = false;
                TriggerFinishReachedEvent();
                ObjectForHitOutOftarget();
            }
            // A Death trigger only raises the event; it does not set carDead or destroy the car
            // here.
            if(other.tag == "Death") {
                TriggerCarIsDeadEvent();
            }
            // The first tutorial trigger turns itself off and sets the shared flag, even when its
            // name matches neither popup.
            if(other.tag == "Tutorial" && !tutorialTrigger) {
                other.enabled = false;
                tutorialTrigger = true;
                if(other.name == "TutorialFire") {
                    TriggerNextTutorialEvent(PopupNames.TutorialFire_Popup);
                }
                if(other.name == "TutorialTilt") {
                    TriggerNextTutorialEvent(PopupNames.TutorialTilt_Popup);
                }
            }
        }
    }

    #endregion Unity
}
