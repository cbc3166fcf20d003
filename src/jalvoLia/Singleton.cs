/*
 * Gives each subclass one shared instance, created once per type, even when its constructor is
 * private.
 */
using System;

namespace jalvoLia
{
    public class Singleton<T> where T : class
    {
        private static readonly T instance;

        static Singleton()
        {
            instance = (T) Activator.CreateInstance(typeof(T), true);
        }
        public Singleton(){}
        public static T Instance
        {
            get { return instance; }
        }
    }
}
