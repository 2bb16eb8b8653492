/*
 * Returns the vector with only x replaced; Vector3 is a struct, so the caller's value is
 * untouched.
 */
using UnityEngine;

public static class ExtensionMethods
{
    public static Vector3 WithX(this Vector3 vector, float x)
    {
        vector.x = x;
        return vector;
    }
}
