using UnityEngine;
public static class MathfX
{
    /// <summary>
    /// Yaw in degrees, 0 to 360, from me toward target on the XZ plane, measured from the +X axis.
    /// Cosine rule on the triangle me, me+X, target. Example: target one unit along +Z gives 90,
    /// along -Z gives 270.
    /// </summary>
    public static float uhelY(Vector3 me, Vector3 target)
    {
        float result;
        Vector3 vector = new Vector3(me.x + 1f, me.y, me.z);
        Vector2 a = new Vector2(me.x, me.z);
        Vector2 a2 = new Vector2(vector.x, vector.z);
        Vector2 a3 = new Vector2(target.x, target.z);
        float num = Vector2.Distance(a, a2);
        float num2 = Vector2.Distance(a3, a2);
        float num3 = Vector2.Distance(a, a3);
        // Zero when target sits on me in XZ; the me-to-reference side is always 1, so that check
        // never fails.
        if (num3 != 0f && num != 0f && num2 != 0f)
        {
            float num4 = (num3 * num3 + num * num - num2 * num2) / (2f * num3 * num);
            // Clamping keeps rounding error from pushing Acos out of its domain and returning NaN.
            if (num4 > 1f)
            {
                num4 = 1f;
            }
            if (num4 < -1f)
            {
                num4 = -1f;
            }
            float num5 = Mathf.Acos(num4) * 180f / 3.14159274f;
            // Acos only yields 0 to 180, so targets behind on Z are mirrored into 180 to 360.
            if (target.z < me.z)
            {
                num5 = 360f - num5;
            }
            result = num5;
        }
        else
        {
            result = 0f;
        }
        return result;
    }

    /// <summary>
    /// Pitch in degrees, -90 to 90, positive when target is below me; 0 when the points coincide.
    /// </summary>
    public static float uhelX(Vector3 myPosition, Vector3 targetPosition)
    {
        float result;
        float num = Vector3.Distance(myPosition, targetPosition);
        if (num == 0f)
        {
            result = 0f;
        }
        else
        {
            float num2 = myPosition.y - targetPosition.y;
            float num3 = Mathf.Asin(num2 / num) * 180f / 3.14159274f;
            result = num3;
        }
        return result;
    }

    public static Vector3 getStupneRotation(Vector3 me, Vector3 target)
    {
        return new Vector3(MathfX.uhelX(me, target), MathfX.uhelY(me, target), 0f);
    }

    public static Quaternion getQuaternionRotation(Vector3 me, Vector3 target)
    {
        // The extra 90 degrees on X is part of the returned rotation, so it differs from
        // getStupneRotation.
        Vector3 euler = new Vector3(MathfX.uhelX(me, target) + 90f, MathfX.uhelY(me, target), 0f);
        return Quaternion.Euler(euler);
    }

    /// <summary>
    /// Same scheme on the XY plane, with the sign taken from Y.
    /// </summary>
    public static float getUhelZ(Vector3 me, Vector3 target)
    {
        float result;
        Vector3 vector = new Vector3(me.x + 1f, me.y, me.z);
        Vector2 a = new Vector2(me.x, me.y);
        Vector2 a2 = new Vector2(vector.x, vector.y);
        Vector2 a3 = new Vector2(target.x, target.y);
        float num = Vector2.Distance(a, a2);
        float num2 = Vector2.Distance(a3, a2);
        float num3 = Vector2.Distance(a, a3);
        if (num3 != 0f && num != 0f && num2 != 0f)
        {
            float num4 = (num3 * num3 + num * num - num2 * num2) / (2f * num3 * num);
            if (num4 > 1f)
            {
                num4 = 1f;
            }
            if (num4 < -1f)
            {
                num4 = -1f;
            }
            float num5 = Mathf.Acos(num4) * 180f / 3.14159274f;
            if (target.y < me.y)
            {
                num5 = 360f - num5;
            }
            result = num5;
        }
        else
        {
            result = 0f;
        }
        return result;
    }

    /// <summary>
    /// Reference is +Z, so 0 means straight ahead on Z; targets with smaller X map into 180 to 360.
    /// </summary>
    public static float uhelYToTarget(Vector3 me, Vector3 target)
    {
        float result;
        Vector3 vector = new Vector3(me.x, me.y, me.z + 1f);
        Vector2 a = new Vector2(me.x, me.z);
        Vector2 a2 = new Vector2(vector.x, vector.z);
        Vector2 a3 = new Vector2(target.x, target.z);
        float num = Vector2.Distance(a, a2);
        float num2 = Vector2.Distance(a3, a2);
        float num3 = Vector2.Distance(a, a3);
        if (num3 != 0f && num != 0f && num2 != 0f)
        {
            float num4 = (num3 * num3 + num * num - num2 * num2) / (2f * num3 * num);
            if (num4 > 1f)
            {
                num4 = 1f;
            }
            if (num4 < -1f)
            {
                num4 = -1f;
            }
            float num5 = Mathf.Acos(num4) * 180f / 3.14159274f;
            if (target.x < me.x)
            {
                num5 = 360f - num5;
            }
            result = num5;
        }
        else
        {
            result = 0f;
        }
        return result;
    }
}
