/*
 * Turns on-screen button presses and the arrow, Space and LeftAlt keys into flags on one UserInput
 * that callers read with GetInput. Buttons are only handled after the asset loader reports a
 * loaded interface, which calls EnableInterface to subscribe to the input manager; OnDisable calls
 * DisableInterface to unsubscribe. Each button name is compared with the AllButtons names and
 * mapped to a Keys value, which sets or clears one flag. Held keys set flags only while the
 * interface is active, but key releases clear flags at any time.
 */
using UnityEngine;

public class PlayerInputController : MonoBehaviour {
    private bool playerInputViewIsActive = false;
    
    private IInput inputManager;
    private ILoader assetsLoader;
    /// <summary>
    /// GetInput returns this same object on every call, so callers see later flag changes through
    /// the reference they already hold.
    /// </summary>
    private UserInput input = new UserInput();

    private void Start() {
        inputManager = GameManager.Instance.GetInputManager();
        assetsLoader = GameManager.Instance.GetAssetLoader();
        // The subscription is removed in AllWasLoaded, so only the first loaded interface turns
        // buttons on.
        assetsLoader.onInterfaceWasLoaded += AllWasLoaded;
    }

    private void AllWasLoaded(ScreenNames screen) {
        // Any loaded screen is enough; the screen value is not checked.
        assetsLoader.onInterfaceWasLoaded -= AllWasLoaded;
        EnableInterface();
    }

    /// <summary>
    /// After this, button presses and releases are ignored, but key releases in Update are still
    /// handled.
    /// </summary>
    private void OnDisable() {
        DisableInterface();
    }

    public void EnableInterface() {
        playerInputViewIsActive = true;
        // Each call adds the handlers again, so calling this twice makes each press run twice
        // until both copies are removed.
        inputManager.onButtonPressed += PerformButtonPressedActions;
        inputManager.onButtonUp += PerformButtonUpActions;
    }

    public void DisableInterface() {
        playerInputViewIsActive = false;
        inputManager.onButtonPressed -= PerformButtonPressedActions;
        inputManager.onButtonUp -= PerformButtonUpActions;
    }

    private void PerformButtonPressedActions(GameObject button) {
        // The clicked object's name is compared with each enum name; a button with any other name
        // changes nothing.
        if(button.name == AllButtons.UpButton_InGameInterface.ToString()) {
            ButtonPressedActions(Keys.up);
        }
        if(button.name == AllButtons.DownButton_InGameInterface.ToString()) {
            ButtonPressedActions(Keys.down);
        }
        if(button.name == AllButtons.LeftButton_InGameInterface.ToString()) {
            ButtonPressedActions(Keys.left);
        }
        if(button.name == AllButtons.RightButton_InGameInterface.ToString()) {
            ButtonPressedActions(Keys.right);
        }
        if(button.name == AllButtons.FireButton_InGameInterface.ToString()) {
            ButtonPressedActions(Keys.fire);
        }
        if(button.name == AllButtons.SecondFireButton_InGameInterface.ToString()) {
            ButtonPressedActions(Keys.secondFire);
        }
    }

    private void PerformButtonUpActions(GameObject button) {
        if(button.name == AllButtons.UpButton_InGameInterface.ToString()) {
            ButtonReleasedActions(Keys.up);
        }
        if(button.name == AllButtons.DownButton_InGameInterface.ToString()) {
            ButtonReleasedActions(Keys.down);
        }
        if(button.name == AllButtons.LeftButton_InGameInterface.ToString()) {
            ButtonReleasedActions(Keys.left);
        }
        if(button.name == AllButtons.RightButton_InGameInterface.ToString()) {
            ButtonReleasedActions(Keys.right);
        }
        if(button.name == AllButtons.FireButton_InGameInterface.ToString()) {
            ButtonReleasedActions(Keys.fire);
        }
        if(button.name == AllButtons.SecondFireButton_InGameInterface.ToString()) {
            ButtonReleasedActions(Keys.secondFire);
        }
    }

    /// <summary>
    /// Clears only the flag for the given key; the other flags keep their values.
    /// </summary>
    private void ButtonReleasedActions(Keys key) {
        switch(key) {
            case Keys.up:
                input.up = false;
                break;
            case Keys.down:
                input.down = false;
                break;
            case Keys.left:
                input.left = false;
                break;
            case Keys.right:
                input.right = false;
                break;
            case Keys.fire:
                input.fire = false;
                break;
            case Keys.secondFire:
                input.secondFire = false;
                break;
        }
    }

    private void ButtonPressedActions(Keys key) {
        switch(key) {
            case Keys.up:
                input.up = true;
                break;
            case Keys.down:
                input.down = true;
                break;
            case Keys.left:
                input.left = true;
                break;
            case Keys.right:
                input.right = true;
                break;
            case Keys.fire:
                input.fire = true;
                break;
            case Keys.secondFire:
                input.secondFire = true;
                break;
        }
    }

    public UserInput GetInput() {
        return input;
    }

    #region Keyboard Update
    private void Update() {
        if(playerInputViewIsActive) {
            // GetKey is true every frame the key is held, so a held key keeps setting its flag
            // again even after a matching on-screen button was released.
            if(Input.GetKey(KeyCode.UpArrow)) {
                ButtonPressedActions(Keys.up);
            }
            if(Input.GetKey(KeyCode.DownArrow)) {
                ButtonPressedActions(Keys.down);
            }
            if(Input.GetKey(KeyCode.LeftArrow)) {
                ButtonPressedActions(Keys.left);
            }
            if(Input.GetKey(KeyCode.RightArrow)) {
                ButtonPressedActions(Keys.right);
            }
            if(Input.GetKey(KeyCode.Space)) {
                ButtonPressedActions(Keys.fire);
            }
            if(Input.GetKey(KeyCode.LeftAlt)) {
                ButtonPressedActions(Keys.secondFire);
            }
        }

        // Releases are handled outside the active check, so a key let go while the interface is
        // off still clears its flag.
        if(Input.GetKeyUp(KeyCode.UpArrow)) {
            ButtonReleasedActions(Keys.up);
        }
        if(Input.GetKeyUp(KeyCode.DownArrow)) {
            ButtonReleasedActions(Keys.down);
        }
        if(Input.GetKeyUp(KeyCode.LeftArrow)) {
            ButtonReleasedActions(Keys.left);
        }
        if(Input.GetKeyUp(KeyCode.RightArrow)) {
            ButtonReleasedActions(Keys.right);
        }
        if(Input.GetKeyUp(KeyCode.Space)) {
            ButtonReleasedActions(Keys.fire);
        }
        if(Input.GetKeyUp(KeyCode.LeftAlt)) {
            ButtonReleasedActions(Keys.secondFire);
        }
    }
    #endregion Keyboard
}
