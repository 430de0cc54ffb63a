/*
 * Static maths helpers for the game. They include a quadratic solver whose roots come back as
 * QuadraticSolution and QuadraticRoot objects, and per-component edits, clamps and scaling of
 * Unity vectors and colours. There are also unclamped interpolation and easing curves, range
 * tests, a paired sort and small conversions. Vector and colour helpers receive structs by value
 * and return the changed copy, so callers must use the return value. TryGetRealPositiveRoot picks
 * a usable root out of SolveQuadratic's result.
 */
using System.Linq;
using UnityEngine;
using System;
using System.Collections.Generic;

public class MyMath {

    /// <summary>
    /// Uses (-b ± √D) / 2a with D = b² - 4ac. D &gt; 0 gives two real roots with '+' first, so a=1,
    /// b=-3, c=2 gives 2, then 1. D &lt; 0 gives a conjugate pair, so a=1, b=2, c=5 gives -1±2i. D
    /// exactly 0 gives one real root. With a = 0 the division yields infinity or NaN rather than
    /// throwing.
    /// </summary>
    public static QuadraticSolution SolveQuadratic(double a, double b, double c) {
        double discriminant = b * b - 4 * a * c;
        double real, img, s1, s2;

        QuadraticSolution qs;

        if (discriminant > 0) {
            s1 = (-b + Math.Sqrt(discriminant)) / (2 * a);
            s2 = (-b - Math.Sqrt(discriminant)) / (2 * a);

            qs = new QuadraticSolution(new QuadraticRoot[] { new QuadraticRoot(s1, true), new QuadraticRoot(s2, true) });
        } else if (discriminant < 0) {
            // D is negated so Sqrt gets a non-negative value; the imaginary part is √(-D) / 2a.
            discriminant = -discriminant;

            real = ((-b) / (2 * a));
            img = Math.Sqrt(discriminant) / (2 * a);

            qs = new QuadraticSolution(new QuadraticRoot[] { new QuadraticRoot(real, false, img), new QuadraticRoot(real, false, -img) });
        } else {
            real = ((-b + Math.Sqrt(discriminant)) / (2 * a));

            qs = new QuadraticSolution(new QuadraticRoot[] { new QuadraticRoot(real, true) });
        }

        return qs;
    }

    /// <summary>
    /// Vector3 is a struct, so v is a copy: the caller's vector is untouched and only the returned
    /// value holds the change.
    /// </summary>
    public static Vector3 setX(Vector3 v, float x) {
        v.x = x;
        return v;
    }

    public static Vector3 setY(Vector3 v, float y) {
        v.y = y;
        return v;
    }

    public static Vector3 setZ(Vector3 v, float z) {
        v.z = z;
        return v;
    }

    public static Vector3 addX(Vector3 v, float x) {
        v.x += x;
        return v;
    }

    public static Vector3 addY(Vector3 v, float y) {
        v.y += y;
        return v;
    }

    public static Vector3 addZ(Vector3 v, float z) {
        v.z += z;
        return v;
    }

    public static Vector3 setXYZ(Vector3 v, float x, float y, float z) {
        v.x = x;
        v.y = y;
        v.z = z;
        return v;
    }

    public static Vector3 clampY(Vector3 v, float minY, float maxY) {
        v.y = Mathf.Clamp(v.y, minY, maxY);
        return v;
    }

    public static Vector3 clampX(Vector3 v, float minX, float maxX) {
        v.x = Mathf.Clamp(v.x, minX, maxX);
        return v;
    }

    public static Vector3 clampZ(Vector3 v, float minZ, float maxZ) {
        v.z = Mathf.Clamp(v.z, minZ, maxZ);
        return v;
    }

    public static float getLower(float a, float b) {
        return (a < b) ? a : b;
    }

    public static float getUpper(float a, float b) {
        return (a > b) ? a : b;
    }

    /// <summary>
    /// A value outside 0-1 extrapolates, so 0 to 10 at 1.5 gives 15.
    /// </summary>
    public static float LerpUnclamped(float from, float to, float value) {
        return (1.0f - value) * from + value * to;
    }

    /// <summary>
    /// 10 to 20 at 25 gives 1.5; equal from and to divide by zero and give infinity or NaN.
    /// </summary>
    public static float InverseLerpUnclamped(float from, float to, float value) {
        return (value - from) / (to - from);
    }

    public static Vector3 Vector3LerpUnClamped(Vector3 v1, Vector3 v2, float value) {
        return new Vector3(
            v1.x + (v2.x - v1.x) * value,
            v1.y + (v2.y - v1.y) * value,
            v1.z + (v2.z - v1.z) * value
        );
    }
    
    /// <summary>
    /// Each axis needs min and max to differ on it, or that component is infinite or NaN.
    /// </summary>
    public static Vector3 tripleInverseLerp(Vector3 min, Vector3 max, Vector3 pt){
		return new Vector3(InverseLerpUnclamped(min.x, max.x, pt.x), InverseLerpUnclamped(min.y, max.y, pt.y), InverseLerpUnclamped(min.z, max.z, pt.z));
	}

    /// <summary>
    /// Gives start + (end - start)·value², so 0 gives start and 1 gives end, with a slow start.
    /// </summary>
    public static float easeInQuad(float start, float end, float value) {
        end -= start;
        return end * value * value + start;
    }

    /// <summary>
    /// After the decrement this is start + (end - start)(1 - (value - 1)⁴): 0 gives start and 1
    /// gives end, fast early and slow at the finish.
    /// </summary>
    public static float easeOutQuart(float start, float end, float value) {
        value--;
        end -= start;
        return -end * (value * value * value * value - 1) + start;
    }

    public static Vector3 mulX(Vector3 v, float x) {
        v.x *= x;
        return v;
    }

    public static Vector3 mulY(Vector3 v, float y) {
        v.y *= y;
        return v;
    }

    public static Vector3 mulZ(Vector3 v, float z) {
        v.z *= z;
        return v;
    }

    public static Vector3 mulXYZ(Vector3 v, float x, float y, float z) {
        v.x *= x;
        v.y *= y;
        v.z *= z;
        return v;
    }

    public static Vector2 V3toV2xy(Vector3 v) {
        return new Vector2(v.x, v.y);
    }

    public static Vector2 V3toV2xz(Vector3 v) {
        return new Vector2(v.x, v.z);
    }

    public static Vector3 V3SwapYZ(Vector3 v) {
        float t = v.y;
        v.y = v.z;
        v.z = t;
        return v;
    }

    public static Vector2 setX(Vector2 v, float x) {
        v.x = x;
        return v;
    }

    public static Vector2 setY(Vector2 v, float y) {
        v.y = y;
        return v;
    }

    /// <summary>
    /// The bounds may come in either order and the ends are open, each widened by skinWidth; a=5,
    /// b=1, skinWidth=0.5 accepts x strictly between 0.5 and 5.5.
    /// </summary>
    public static bool isBetween(float a, float b, float x, float skinWidth) {
        return (x > a - skinWidth && x < b + skinWidth) || (x > b - skinWidth && x < a + skinWidth);
    }

    /// <summary>
    /// x equal to a or b returns false.
    /// </summary>
    public static bool isBetween(float a, float b, float x) {
        return (x > a && x < b) || (x > b && x < a);
    }

    /// <summary>
    /// True only for x strictly inside (center - distance, center + distance).
    /// </summary>
    public static bool isBetweenDeviation(float center, float distance, float x) {
        return (x - center) < distance && (x - center) > (-distance);
    }

    /// <summary>
    /// Acos takes the dot product directly, so this is an angle only for unit-length inputs; other
    /// lengths can push it past ±1 and give NaN. The result is π/2 minus the angle to the normal,
    /// in radians, and is positive on the normal's side.
    /// </summary>
    public static float AngleVectorPlane(Vector3 vector, Vector3 normal) {
        float dot = Vector3.Dot(vector, normal);
        float value = Mathf.Acos(dot);
        return (Mathf.PI / 2.0f) - value;
    }

    public static float DistanceXZ(Vector3 v1, Vector3 v2) {
        v1.y = 0; v2.y = 0;
        return Vector3.Distance(v1, v2);
    }

    /// <summary>
    /// Returns only a sign: +1 when v1×v2 points along v3, and -1 otherwise, including when the
    /// cross product is zero or perpendicular to v3.
    /// </summary>
    public static float AngleAroundAxis(Vector3 v1, Vector3 v2, Vector3 v3) {
        Vector3 cross = Vector3.Cross(v1, v2);
        float dot = Vector3.Dot(cross, v3);
        return (dot > 0.0f) ? 1.0f : -1.0f;
    }

    /// <summary>
    /// == on object compares references, so a boxed number only matches that same box.
    /// </summary>
    public static int getIndexOf(object[] arr, object searchItem, int defaultIndex = -1) {
        for (int loop = 0; loop < arr.Length; loop++) {
            if (arr[loop] == searchItem) {
                return loop;
            }
        }
        return defaultIndex;
    }

    /// <summary>
    /// The float is truncated to a byte on the 0-255 scale, and the return converts Color32 to
    /// Color, so a=128 yields an alpha near 0.5.
    /// </summary>
    public static Color setAlpha(Color32 c, float a) {
        c.a = (byte)a;
        return c;
    }

    public static Color setColorGray(Color32 c, float rgb) {
        c.r = (byte)rgb;
        c.b = (byte)rgb;
        c.g = (byte)rgb;
        return c;
    }

    /// <summary>
    /// Returns the first point strictly greater than num, or the last point if none is. With points
    /// {1,2,3}, 1.5 gives 2, 2 gives 3 and 7 gives 3. An empty array throws.
    /// </summary>
    public static float clampToArrayPoints(float num, float[] clampPoints) {
        //assuming that the points are in ascending order only
        for (int loop = 0; loop < clampPoints.Length; loop++) {
            if (num < clampPoints[loop]) {
                return clampPoints[loop];
            }
        }
        return clampPoints[clampPoints.Length - 1];
    }

    public static float clampToArrayPoints(float num, float[] clampPoints, out int index) {
        //assuming that the points are in ascending order only
        for (int loop = 0; loop < clampPoints.Length; loop++) {
            if (num < clampPoints[loop]) {
                index = loop;
                return clampPoints[loop];
            }
        }
        // The index then points at the last slot, the same as when the last point is the first
        // greater one.
        index = (clampPoints.Length - 1);
        return clampPoints[clampPoints.Length - 1];
    }

    /// <summary>
    /// Selection sort of val in ascending order, swapping o in step so each object keeps its value;
    /// fMax and indexMax hold the smallest remaining value and its slot. o must be at least as long
    /// as val.
    /// </summary>
    public static void sortObjArrayByFArrayAscending(UnityEngine.Object[] o, float[] val) {
        float fMax = float.MaxValue;
        int indexMax = 0;
        for (int outterLoop = 0; outterLoop < (val.Length - 1) ; outterLoop++) {
            fMax = float.MaxValue;
            for (int innerLoop = outterLoop; innerLoop < val.Length; innerLoop++) {
                if (val[innerLoop] < fMax) {
                    fMax = val[innerLoop];
                    indexMax = innerLoop;
                }
            }
            float tempF = val[indexMax];
            val[indexMax] = val[outterLoop];
            val[outterLoop] = tempF;
            UnityEngine.Object tempO = o[indexMax];
            o[indexMax] = o[outterLoop];
            o[outterLoop] = tempO;
        }
    }

    /// <summary>
    /// ".." is appended whether or not the text was cut, so with limit 3 "abcdef" becomes "abc.."
    /// and "ab" becomes "ab..".
    /// </summary>
    public static string trimName(string value, int limit) {
        string result = value;
        if (value.Length > limit) {
            result = value.Substring(0, limit);
        }
        return (result + "..");
    }


    /// <summary>
    /// Returns a new list that shares no storage with the array.
    /// </summary>
    public static List<string> arrayToList(string[] array) {
        return ((new List<string>(array)).ToList());
    }

    public static List<int> arrayToList(int[] array) {
        return ((new List<int>(array)).ToList());
    }

    public static List<float> arrayToList(float[] array) {
        return ((new List<float>(array)).ToList());
    }

    /// <summary>
    /// Adds epocValue seconds to the Unix epoch, shifts to local time, and returns that moment's
    /// full tick count as a TimeSpan rather than the time elapsed since the epoch.
    /// </summary>
    public static TimeSpan epocToTimeSpan(int epocValue) {
        DateTime dt = new DateTime(1970, 01, 01, 00, 00, 00, 00, DateTimeKind.Utc);
        dt = dt.AddSeconds(epocValue).ToLocalTime();
        return TimeSpan.FromTicks(dt.Ticks);
    }

    /// <summary>
    /// Range with ints excludes the maximum, so it yields 0 or 1 and each sign is equally likely.
    /// </summary>
    public static int RandomSign() {
        if (UnityEngine.Random.Range(0, 2) == 0) {
            return -1;
        }
        return 1;
    }
}

public class QuadraticSolution {
    public QuadraticRoot[] roots;

    public QuadraticSolution(QuadraticRoot[] roots) {
        this.roots = roots;
    }

    /// <summary>
    /// Takes the first root in array order that is real and above zero, so the '+' root from
    /// SolveQuadratic is checked first. A root of exactly zero is rejected, and r is 0 when nothing
    /// qualifies.
    /// </summary>
    public bool TryGetRealPositiveRoot(out float r) {
        for (int loop = 0; loop < roots.Length; loop++) {
            if (roots[loop].isReal && roots[loop].realValue > 0) {
                r = (float)roots[loop].realValue;
                return true;
            }
        }
        r = 0.0f;
        return false;
    }
}

public class QuadraticRoot {
    public double realValue;
    public double imagValue;
    public bool isReal;

    /// <summary>
    /// imagValue defaults to 0, so a real root needs only two arguments.
    /// </summary>
    public QuadraticRoot(double realValue, bool isReal, double imagValue = 0) {
        this.realValue = realValue;
        this.imagValue = imagValue;
        this.isReal = isReal;
    }
}
