using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Instance is whatever T was constructed last, or a component created on a shared persistent
/// object when none exists.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : class
{
    protected static T _instance;
    public Singleton()
    {
        // Runs in the constructor, so any newly created T replaces the stored instance.
        Singleton<T>._instance = this as T;
    }
    public static T Instance
    {
        get
        {
            if (Singleton<T>._instance == null)
                Singleton<T>._instance = SingletonManager.gameObject.AddComponent(typeof(T)) as T;
            
            return Singleton<T>._instance;
        }
    }
    public static void Instantiate()
    {
        Singleton<T>._instance = Singleton<T>.Instance;
    }
    public void ExecuteAfterCoroutine(IEnumerator coroutine, Action action)
    {
        this.StartCoroutine(ExecuteAfterCoroutineActual(coroutine, action));
    }
    public IEnumerator ExecuteAfterCoroutineActual(IEnumerator coroutine, Action action)
    {
        // The action runs only after the inner coroutine finishes; if this object is disabled it
        // never runs.
        yield return StartCoroutine(coroutine);
        action.Invoke();
    }
}

public class SingletonManager
{
    private static GameObject _gameObject = null;
    public static GameObject gameObject
    {
        get
        {
            if (_gameObject == null)
            {
                // Created on first use and kept across scene loads, so singletons added here
                // survive level reloads.
                _gameObject = new GameObject("-SingletonManager");
                GameObject.DontDestroyOnLoad(_gameObject);
            }
            return _gameObject;
        }
    }
}
