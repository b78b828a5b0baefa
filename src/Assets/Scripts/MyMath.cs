using UnityEngine;

/*! \class MyMath MyMath.cs "MyMath.cs"
 * \brief Additional math functions.
 */
public class MyMath
{ // GLOBALS:
    // Default epsilon for float comparison:
    public const float default_epsilon = 0.0001f;

    //! Check if approximately zero
    public static bool float_zero(float value, float epsilon = default_epsilon) {
        // Strict less-than, so a value exactly equal to epsilon counts as nonzero.
        return System.Math.Abs(value) < epsilon;
    }

    //! Check if approximately equal
    public static bool float_equal(float value1, float value2, float epsilon = default_epsilon) {
        // Absolute tolerance, e.g. 1.00005 and 1.0 are equal under the default epsilon.
        return float_zero(value1 - value2, epsilon);
    }
} // class MyMath
