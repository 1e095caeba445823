using UnityEngine;

public class FixStaticBackground : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
}
