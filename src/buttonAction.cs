/*
 * Delegate that soundPad and storage use to wrap their window drawers, each taking a rectangle.
 */
using UnityEngine;

public delegate void buttonAction(Rect rec);
