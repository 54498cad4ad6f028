/*
 * Lazily creates one instance per closed type T through T's non-public parameterless constructor,
 * using double-checked locking. Static fields of a generic class are separate for each T, so each
 * type gets its own instance and lock.
 */
namespace DLTestCaseSteps.Util
{
    using System;
    using System.Reflection;

    public static class SingletonProvider<T> where T : class
    {
        // Private, thread-safe variables
        private static volatile T _instance;
        private static object _lock = new object();

        public static T Instance
        {
            get
            {
                // The unlocked check is the fast path once created; volatile makes the published
                // instance visible to other threads.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            ConstructorInfo constructor = null;
                            try
                            {
                                // Only non-public instance constructors with no parameters are
                                // searched, so a type with just a public constructor yields null
                                // here.
                                constructor = typeof(T).GetConstructor(
                                    BindingFlags.Instance | BindingFlags.NonPublic,
                                    null, new Type[0], null);
                            }
                            catch (Exception exception)
                            {
                                throw new Exception("SingletonProvider Exception: " +
                                    exception.Message + ", StackTrace: " +
                                    exception.StackTrace);
                            }
                            // A constructor that is internal only is rejected; private, protected
                            // and protected internal ones are accepted.
                            if ((constructor == null) || constructor.IsAssembly)
                                throw new Exception(
                                    string.Format(
                                    "A private or protected constructor is missing for '{0}'.",
                                    typeof(T).Name));

                            // If the constructor throws, the exception propagates and _instance
                            // stays null, so the next access tries again.
                            _instance = (T)constructor.Invoke(null);
                        }
                    }
                }
                return _instance;
            }
        }
    }
}
