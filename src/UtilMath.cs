/*
 * Vector length helpers that take their vectors by ref, plus clamping and rounding helpers for
 * floats and ints.
 */
using UnityEngine;

public class UtilMath
{
    public UtilMath()
    {
    }

    public static float GetLength(ref Vector3 rvPos)
    {
        return Mathf.Sqrt(GetLengthSQ(ref rvPos));
    }

    public static float GetLengthSQ(ref Vector3 rvPos)
    {
        return (rvPos.x * rvPos.x + rvPos.y * rvPos.y + rvPos.z * rvPos.z);
    }

    /// <summary>
    /// Squared length on the ground plane, ignoring y: (3, 5, 4) gives 25.
    /// </summary>
    public static float GetLengthSQXZ(ref Vector3 rvPos)
    {
        return (rvPos.x * rvPos.x + rvPos.z * rvPos.z);
    }

    public static float GetLength(ref Vector2 rvPos)
    {
        return Mathf.Sqrt(GetLengthSQ(ref rvPos));
    }

    public static float GetLengthSQ(ref Vector2 rvPos)
    {
        return (rvPos.x * rvPos.x + rvPos.y * rvPos.y);
    }

    /// <summary>
    /// Clamps the argument in place through ref and also returns it, so the caller's variable
    /// changes too.
    /// </summary>
    public static float ClipValue(ref float fVal, float fMin, float fMax)
    {
        if (fVal < fMin) fVal = fMin;
        else if (fVal > fMax) fVal = fMax;
        return fVal;
    }
    public static int ClipValue(ref int nVal, int nMin, int nMax)
    {
        if (nVal < nMin) nVal = nMin;
        else if (nVal > nMax) nVal = nMax;
        return nVal;
    }

    /// <summary>
    /// Adds 0.5 then truncates toward zero: 2.5 gives 3 and 2.4 gives 2, but -2.7 gives -2.
    /// </summary>
    public static int ChangeInt(float fVal)
    {
        return (int)(fVal+0.5f);
    }
}
