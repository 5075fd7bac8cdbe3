/*
 * Component holding only an integer identifier for a spear item.
 */
using UnityEngine;

public class ShortSpears : MonoBehaviour {
	public int SpearID;
}
