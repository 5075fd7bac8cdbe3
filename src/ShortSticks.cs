/*
 * Component holding only an integer identifier for a stick item.
 */
using UnityEngine;

public class ShortSticks : MonoBehaviour {
	public int StickID;
}
