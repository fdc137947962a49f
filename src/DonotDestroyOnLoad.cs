/*
 * Keeps one persistent object across scene loads. The first Awake claims the static instance, and
 * any later copy destroys its own GameObject.
 */
using UnityEngine;

public class DonotDestroyOnLoad : MonoBehaviour
{
    public static DonotDestroyOnLoad instance;

    void Awake()
    {
	    if (instance == null)
	    {
		    instance = this;
	    } else if (instance != this)
	    {
		    Destroy (gameObject);    
	    }

	    DontDestroyOnLoad (gameObject);
    }
}
