using UnityEngine;

/// <summary>
/// Fills the label from the string table under StringKey.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class LabelAdapter : MonoBehaviour 
{
    public string stringKey = string.Empty;

    public string StringKey
    {
        get { return stringKey;}
        set { stringKey = value;}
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
	void Update () {
	
	}

    public void Reset()
    {
        UILabel label = this.gameObject.GetComponent<UILabel>();
        if (label != null)
        {
			// An empty key leaves the text set in the editor as it is.
			if( StringKey != string.Empty )
			{
				Debug.Log( "LabelAdapter key:" + StringKey );
				label.text = StringsTemplate.Tem(StringKey).text;
			}
        }
    }

    /// <summary>
    /// Sets a new key and fills the label again at once.
    /// </summary>
    public void Reset(string newStringKey)
    {
        StringKey = newStringKey;
        Reset();
    }
}
