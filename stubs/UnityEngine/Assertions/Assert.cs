// Stand-in for UnityEngine (not the real engine): UnityEngine.Assertions.Assert, throwing AssertionException on failure.
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        /// <summary>
        /// Every check here runs in every build, while Unity compiles these calls only where
        /// UNITY_ASSERTIONS is defined.
        /// </summary>
        public static void IsTrue(bool condition)
        {
            IsTrue(condition, null);
        }

        public static void IsTrue(bool condition, string message)
        {
            if (!condition)
            {
                Fail("Value was False", message);
            }
        }

        public static void IsFalse(bool condition)
        {
            IsFalse(condition, null);
        }

        public static void IsFalse(bool condition, string message)
        {
            if (condition)
            {
                Fail("Value was True", message);
            }
        }

        public static void IsNull<T>(T value) where T : class
        {
            IsNull(value, null);
        }

        public static void IsNull<T>(T value, string message) where T : class
        {
            if (!IsNullValue(value))
            {
                Fail("Value was not Null", message);
            }
        }

        public static void IsNotNull<T>(T value) where T : class
        {
            IsNotNull(value, null);
        }

        public static void IsNotNull<T>(T value, string message) where T : class
        {
            if (IsNullValue(value))
            {
                Fail("Value was Null", message);
            }
        }

        public static void AreEqual<T>(T expected, T actual)
        {
            AreEqual(expected, actual, null);
        }

        public static void AreEqual<T>(T expected, T actual, string message)
        {
            if (!EqualityComparer<T>.Default.Equals(expected, actual))
            {
                Fail("Values are not equal.\nExpected: " + expected + " == " + actual, message);
            }
        }

        static bool IsNullValue(object value)
        {
            return value == null || (value is Object o && o == null);
        }

        static void Fail(string message, string userMessage)
        {
            throw new AssertionException("Assertion failure. " + message, userMessage);
        }
    }
}
