/*
 * Eases t from 0 to 1 with a sine ramp up to k1, a straight part up to k2, then a sine ramp down.
 */
using UnityEngine;

public class MathUtils
{
    public MathUtils()
    {

    }

    public static float Ease(float t, float k1, float k2)
    {
        // Dividing by the curve's full value at t = 1 makes Ease(0) = 0 and Ease(1) = 1.
        float totalArea = (2.0f * k1 / Mathf.PI) + k2 - k1 + (1 - k2) * 2.0f / Mathf.PI;
        float outputValue;

        if (t < k1)
            outputValue = k1 * (1.0f / (Mathf.PI / 2.0f)) * ((Mathf.Sin(t / k1 * Mathf.PI / 2 - Mathf.PI / 2) + 1));
        else if (t < k2)
            outputValue = (2.0f * k1 / Mathf.PI) + t - k1;
        else
            outputValue = (2.0f * k1 / Mathf.PI) + k2 - k1 + (1 - k2) * (1.0f / (Mathf.PI / 2)) * Mathf.Sin((t - k2) / (1 - k2) * Mathf.PI / 2);

        return outputValue / totalArea;
    }
}
