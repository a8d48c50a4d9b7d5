/*
 * Gives a vector's length as a float through Vector3.magnitude.
 */
using UnityEngine;

public static class Lib {

	public static float Vector3Length(Vector3 v) {
		return v.magnitude;
	}
}
