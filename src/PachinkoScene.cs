/*
 * Holds pachinko scene state that other scripts reach through the static instance.
 */
using UnityEngine;

public class PachinkoScene : MonoBehaviour
{
	public static PachinkoScene instance;

	public GameObject fingerClickTutorial;
	public bool eggDropped = false;
	public float tick;

	void Awake()
	{
		instance = this;
	}
}
