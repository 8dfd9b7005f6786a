/*
 * Two piston orientations, with fixed int values 0 and 1.
 */
using UnityEngine;

[System.Serializable]
public enum pistonType : int {
Vertical = 0,
Horizontal = 1,
}
