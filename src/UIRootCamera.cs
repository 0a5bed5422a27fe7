using UnityEngine;

/// <summary>
/// UIRootCamera:: NGUI Camera 
/// 在始化后的回调
/// </summary>
public class UIRootCamera: MonoBehaviour
{
	public UIRootCamera()
	{
	}

	protected virtual void Awake()
	{
		if(Application.isPlaying)
		{
			Debug.Log ("<color=yellow>Application.isPlaying</color> ======== " + Application.isPlaying);
			Camera camera = this.GetComponentInChildren<Camera>();
			camera.backgroundColor = Color.black;

			// For ratios above 1 the viewport is narrowed and centered; with times 2 it is x 0.25,
			// width 0.5, black bars filling the sides.
			float times = CameraUtils.getTimes();
			if(times > 1)
			{
				float b = (1 - 1/times)/2;
				camera.rect = new Rect (b, 0, 1/times, 1);
			}
		}
	}
}
