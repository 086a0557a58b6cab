/*
 * Static helpers that turn the offset from one world position to another into angles in degrees.
 * The three planar methods use the law of cosines against a reference point one unit from me along
 * an axis, then check which side of that axis the target is on to give a 0 to 360 result. uhelX
 * gives elevation, and two methods pack pitch and yaw into rotations.
 */
using UnityEngine;
public static class MathfX
{
    /// <summary>
    /// Heading of target in the XZ plane, measured from the +X direction. Example: target at me
    /// plus (0,0,1) gives sides 1, 1 and √2, cosine 0 and 90 degrees; at me plus (0,0,-1) the flip
    /// yields 270.
    /// </summary>
    public static float uhelY(Vector3 me, Vector3 target)
    {
        float result;
        Vector3 reference = new Vector3(me.x + 1f, me.y, me.z);
        Vector2 me2D = new Vector2(me.x, me.z);
        Vector2 reference2D = new Vector2(reference.x, reference.z);
        Vector2 target2D = new Vector2(target.x, target.z);
        float meToReference = Vector2.Distance(me2D, reference2D);
        float targetToReference = Vector2.Distance(target2D, reference2D);
        float meToTarget = Vector2.Distance(me2D, target2D);
        // Any zero side, such as a target directly above or below me, returns 0 instead of
        // dividing by zero.
        if (meToTarget != 0f && meToReference != 0f && targetToReference != 0f)
        {
            float cosine = (meToTarget * meToTarget + meToReference * meToReference - targetToReference * targetToReference) / (2f * meToTarget * meToReference);
            // Rounding can push the cosine slightly past ±1, where Mathf.Acos would return NaN.
            if (cosine > 1f)
            {
                cosine = 1f;
            }
            if (cosine < -1f)
            {
                cosine = -1f;
            }
            float angle = Mathf.Acos(cosine) * 180f / Mathf.PI;
            // Acos only gives 0 to 180, so targets on the negative Z side are mirrored into 180 to
            // 360.
            if (target.z < me.z)
            {
                angle = 360f - angle;
            }
            result = angle;
        }
        else
        {
            result = 0f;
        }
        return result;
    }

    /// <summary>
    /// Elevation angle from -90 to 90, positive when myPosition is above targetPosition; e.g. a
    /// drop of 1 over a distance of √2 gives 45.
    /// </summary>
    public static float uhelX(Vector3 myPosition, Vector3 targetPosition)
    {
        float result;
        float distance = Vector3.Distance(myPosition, targetPosition);
        if (distance == 0f)
        {
            result = 0f;
        }
        else
        {
            float heightAbove = myPosition.y - targetPosition.y;
            float angle = Mathf.Asin(heightAbove / distance) * 180f / Mathf.PI;
            result = angle;
        }
        return result;
    }

    public static Vector3 getStupneRotation(Vector3 me, Vector3 target)
    {
        return new Vector3(MathfX.uhelX(me, target), MathfX.uhelY(me, target), 0f);
    }

    public static Quaternion getQuaternionRotation(Vector3 me, Vector3 target)
    {
        // Pitch is offset by 90 degrees before the quaternion is built, unlike getStupneRotation.
        Vector3 euler = new Vector3(MathfX.uhelX(me, target) + 90f, MathfX.uhelY(me, target), 0f);
        return Quaternion.Euler(euler);
    }

    /// <summary>
    /// Same method as uhelY but in the XY plane, flipping when the target is below me.
    /// </summary>
    public static float getUhelZ(Vector3 me, Vector3 target)
    {
        float result;
        Vector3 reference = new Vector3(me.x + 1f, me.y, me.z);
        Vector2 me2D = new Vector2(me.x, me.y);
        Vector2 reference2D = new Vector2(reference.x, reference.y);
        Vector2 target2D = new Vector2(target.x, target.y);
        float meToReference = Vector2.Distance(me2D, reference2D);
        float targetToReference = Vector2.Distance(target2D, reference2D);
        float meToTarget = Vector2.Distance(me2D, target2D);
        if (meToTarget != 0f && meToReference != 0f && targetToReference != 0f)
        {
            float cosine = (meToTarget * meToTarget + meToReference * meToReference - targetToReference * targetToReference) / (2f * meToTarget * meToReference);
            if (cosine > 1f)
            {
                cosine = 1f;
            }
            if (cosine < -1f)
            {
                cosine = -1f;
            }
            float angle = Mathf.Acos(cosine) * 180f / Mathf.PI;
            if (target.y < me.y)
            {
                angle = 360f - angle;
            }
            result = angle;
        }
        else
        {
            result = 0f;
        }
        return result;
    }

    /// <summary>
    /// Heading in the XZ plane from the +Z direction, flipped when the target has a smaller x; a
    /// target at me plus (1,0,0) gives 90.
    /// </summary>
    public static float uhelYToTarget(Vector3 me, Vector3 target)
    {
        float result;
        Vector3 reference = new Vector3(me.x, me.y, me.z + 1f);
        Vector2 me2D = new Vector2(me.x, me.z);
        Vector2 reference2D = new Vector2(reference.x, reference.z);
        Vector2 target2D = new Vector2(target.x, target.z);
        float meToReference = Vector2.Distance(me2D, reference2D);
        float targetToReference = Vector2.Distance(target2D, reference2D);
        float meToTarget = Vector2.Distance(me2D, target2D);
        if (meToTarget != 0f && meToReference != 0f && targetToReference != 0f)
        {
            float cosine = (meToTarget * meToTarget + meToReference * meToReference - targetToReference * targetToReference) / (2f * meToTarget * meToReference);
            if (cosine > 1f)
            {
                cosine = 1f;
            }
            if (cosine < -1f)
            {
                cosine = -1f;
            }
            float angle = Mathf.Acos(cosine) * 180f / Mathf.PI;
            if (target.x < me.x)
            {
                angle = 360f - angle;
            }
            result = angle;
        }
        else
        {
            result = 0f;
        }
        return result;
    }
}
