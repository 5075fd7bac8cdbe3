/*
 * Keeps a single instance across scene loads and destroys any duplicate; test grows by one on the
 * first Update after each scene load.
 */
using UnityEngine;

public class TestSingleton : MonoBehaviour
{
	private int test;
	private bool init;
	private bool destroy;

	void Start ()
	{
		TestSingleton[] tests = FindObjectsOfType<TestSingleton>();
		if(tests.Length == 1)
		{
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
			destroy = true;
		}
	}

	void Update ()
	{
		if(!destroy && !init)
		{
			init = true;
			test++;
		}
	}

	void OnLevelWasLoaded ()
	{
		init = false;
	}
}
