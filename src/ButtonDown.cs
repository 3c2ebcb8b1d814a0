/*
 * Delegate type for handlers that take a button GameObject.
 */
using UnityEngine;

public delegate void ButtonDown(GameObject button);
