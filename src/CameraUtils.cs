using UnityEngine;

public class CameraUtils : MonoBehaviour {


	public CameraUtils ()
	{
				
	}

	/// <summary>
	/// 给定一个长宽比，如果屏幕的长宽比大于这个长宽比，则倍数大于1，如果小于这个长宽比，则倍数小于1
	/// </summary>
	public static float getTimes(){
		//获取宽度与高度
		float height = Screen.height;
		float width = Screen.width;

		// Scales the width to a 768-pixel height, e.g. 1920x1080 gives 1365.3, so 1365.3 / 1363 is
		// about 1.002.
		float widthDestiny = width * 768f/height;//将手机高度都转换成768，计算出宽

		float widthMax = widthDestiny / 1363f;
		return widthMax;
	}
}
