/*
 * Builds and caches one instance per type argument T by calling T's non-public parameterless
 * constructor through reflection. The Instance getter uses double-checked locking: the outer null
 * check skips the lock once the instance exists, and the inner check stops two threads that both
 * saw null from each building one. Each closed generic type, such as SingletonProvider<A> versus
 * SingletonProvider<B>, has its own _instance and _lock.
 */
using System;
using System.Runtime.CompilerServices;
using System.Reflection;
namespace DevelopmentLibraryServices.SS.Network.RTPUtil
{
    internal static class SingletonProvider<T> where T : class
    {

        /// <summary>
        /// Volatile so the unlocked first check reads the latest published reference.
        /// </summary>
        private static volatile T _instance;
        private static object _lock = new Object();

        internal static T Instance
        {

            get
            {

                if (SingletonProvider<T>._instance == null)
                {

                    lock (_lock)
                    {

                        if (SingletonProvider<T>._instance == null)
                        {

                            ConstructorInfo nonPublicConstructor = null;

                            try
                            {

                                nonPublicConstructor = typeof(T).GetConstructor(

                                    // non-public instance members
                                    BindingFlags.NonPublic | BindingFlags.Instance,

                                    // standard binder
                                    null,

                                    // empty parameter’s list = parameterless constructor
                                    Type.EmptyTypes,

                                    // no parameters modifiers
                                    null);
                            }
                            catch (Exception ex)
                            {
                                // Reflection failures are rethrown as a plain Exception holding
                                // the original message and stack trace as text.
                                throw new Exception("SingletonProvider Exception: " + ex.Message +
                                                     ", StackTrace: " + ex.StackTrace);
                            }

                            // A missing constructor is rejected, and so is an internal-only one
                            // (IsAssembly), so only private or protected constructors pass.
                            if ((nonPublicConstructor == null) ||
                                nonPublicConstructor.IsAssembly)
                            {
                                // Non-public construction
                                throw new Exception(String.Format(
                                    "A private or protected constructor is missing for '{0}'.",
                                    typeof(T).Name));
                            }

                            // Invoke constructor
                            SingletonProvider<T>._instance =
                                (T)nonPublicConstructor.Invoke(null);
                        }
                    }
                }

                return SingletonProvider<T>._instance;
            }
        }
    }
}
