using UnityEngine;

/// <summary>
/// Its Start does nothing.
/// </summary>
public class TestStart : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}

}
