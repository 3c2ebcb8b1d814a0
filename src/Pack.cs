/*
 * Holds references to a purchasable pack's label, coin amount and price text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pack : MonoBehaviour
{
	public Text label;
	public Text coins;
	public Text price;
}
