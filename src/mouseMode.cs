/*
 * Declares a serializable enumeration of three modes, with implicit values zero, one and two.
 */
using System;

[System.Serializable]
public enum mouseMode {
	center,
	free3d,
	freewin,
};
