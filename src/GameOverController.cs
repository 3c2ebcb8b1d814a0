/*
 * Uses GenericInterfaceController's behaviour unchanged, adding no members or overrides of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameOverController : GenericInterfaceController
{
}
