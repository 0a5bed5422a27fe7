using UnityEngine;

public class WJAutoDestroy : MonoBehaviour
{
	public float Delay = 2f;
	
	public WJAutoDestroy()
	{
	}
	
	void Start()
	{
		// The short Invoke lets other scripts change Delay in their Start before the timer begins.
		Invoke("DoDestroySelf", 0.01f);
	}

	void DoDestroySelf()
	{
        Destroy(this.gameObject, Delay);
	}
}
