/*
 * Gives one shared T per type argument. The nested class builds it the first time Instance is
 * read.
 */
using UnityEngine;

public class Singleton<T> where T : new()
{
    Singleton()
    {
    }

    public static T Instance
    {
        get
        {
            return SingletonCreator.instance;
        }
    }

    class SingletonCreator
    {
        static SingletonCreator() 
        {
        }

        internal static readonly T instance = new T ();
    }
}
