/*
 * Divides one vector by another, component by component; a zero component gives infinity or NaN.
 */
using UnityEngine;


public class VectorMath {



    public static Vector3 divideValues(Vector3 numerator, Vector3 denominator)
    {
        numerator.x = numerator.x / denominator.x;
        numerator.y = numerator.y / denominator.y;
        numerator.z = numerator.z / denominator.z;

        return numerator;
    }
}
