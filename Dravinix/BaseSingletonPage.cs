/*
 * Gives each page subclass T one shared instance through inst: a scene search, then a new
 * GameObject carrying T if none is found. Awake claims the empty slot for the first instance, and
 * OnDestroy calls Release on the held instance and then clears the slot.
 */
using UnityEngine;
using UnityEngine.UI;
using MyDebug;
using Debug = MyDebug.Debug;

public abstract class BaseSingletonPage<T> : BasePage where T : BaseSingletonPage<T>
{
	private static T _Instance;

	public static T inst
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(T)) as T;
				if(_Instance == null)
				{
					Debug.LogWarning("No instance of " + typeof(T).ToString() + ", a temporary one is created.");
					_Instance = new GameObject("A Temp Instance of " + typeof(T).ToString(), typeof(T)).GetComponent<T>();
					 
					if (_Instance == null)
					{
						 
						Debug.LogError("Problem during the creation of " + typeof(T).ToString());
					}
				}
    
            }
            
            return _Instance;
        }
    }
	
	/// <summary>
	/// Only checks the slot, so unlike inst it never searches or creates.
	/// </summary>
	public static bool Exist(){

		return _Instance != null;
	}
	
	void Awake()
    {
        // Later instances leave the existing singleton in place.
        if (_Instance == null)
        {
            //If I am the first instance, make me the Singleton
            _Instance = this as T;
        }
    }
	
	public abstract void Release();
	
	void OnDestroy(){
		
		if(_Instance == null){
		
			_Instance = this as T;
		
		}
		_Instance.Release();
		_Instance = null;
	}
}
