/*
 * Generic MonoBehaviour singleton. Instance returns the stored component and, when there is none,
 * adds a T component to a hidden GameObject that survives scene loads. ExecuteAfterCoroutine runs
 * a callback once a given coroutine has finished.
 */
using UnityEngine;
using System.Collections;
using System;

public class Singleton<T> : MonoBehaviour where T : class
{
    protected static T _instance;
    public Singleton()
    {
        // Every construction overwrites the stored instance, so the most recently constructed T is
        // the one Instance returns.
        _instance = this as T;
    }
    public static T Instance
    {
        get
        {
            if (_instance == null)
                _instance = SingletonManager.gameObject.AddComponent(typeof(T)) as T;
            
            return _instance;
        }
    }
    public static void Instantiate()
    {
        _instance = Instance;
    }
    public void ExecuteAfterCoroutine(IEnumerator coroutine, Action action)
    {
        this.StartCoroutine(ExecuteAfterCoroutineActual(coroutine, action));
    }
    public IEnumerator ExecuteAfterCoroutineActual(IEnumerator coroutine, Action action)
    {
        // Waits for the whole inner coroutine to finish, so the action runs only after it.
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
                _gameObject = new GameObject("-SingletonManager");
                GameObject.DontDestroyOnLoad(_gameObject);
            }
            return _gameObject;
        }
    }
}
