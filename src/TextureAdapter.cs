using UnityEngine;
using HoloVille = Holoville.HOTween;

/// <summary>
/// TextureAdapter:: 纹理适配器, 按键值替换贴图
/// </summary>
[RequireComponent(typeof(UITexture))]
public class TextureAdapter : MonoBehaviour
{

	public string stringKey = string.Empty;
	public string StringKey
	{
		get
		{
			return stringKey;
		}
		set
		{
			stringKey = value;
		}
	}

	void Awake()
	{

	}

	// Use this for initialization
	void Start()
	{
		Reset();
	}

	// Update is called once per frame
	void Update()
	{
	
	}

	/// <summary>
	/// Does nothing without a UITexture or with an empty key.
	/// </summary>
	public void Reset()
	{
		UITexture sprite = gameObject.GetComponent<UITexture>();
		if(sprite != null && StringKey != string.Empty)
		{
			Debug.Log("mTexture key:" + StringKey);

			// Language is fixed, so both branches load the same path under common/text named by
			// the key.
			string language = "chinese";

			switch(language)
			{
				case "chinese":
					sprite.mainTexture  = Resources.Load<Texture>(Singleton<GameProgressDate>.Instance.GetTextureFilePath() + @"/common/text/" + StringKey);
					break;

				default:
					sprite.mainTexture  = Resources.Load<Texture>(Singleton<GameProgressDate>.Instance.GetTextureFilePath() + @"/common/text/" + StringKey);
					break;
			}
		}
	}

	public void Reset( string newStringKey )
	{
		StringKey = newStringKey;
		Reset();
	}
}
