/*
 * Produces a new random GUID string in hyphenated 36-character form.
 */
using UnityEngine;
using System;

public static class UIDGenerater
{
	public static string NewUID()
	{
        return System.Guid.NewGuid().ToString();
	}
}
