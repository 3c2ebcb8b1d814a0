/*
 * Holds references to a free-offer entry's label and coin text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Free : MonoBehaviour
{
	public Text label;
	public Text coins;
}
