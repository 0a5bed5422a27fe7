using UnityEngine;
using DG.Tweening;

public class SignInManager : MonoBehaviour 
{
    public delegate void OnCloseSignIn();
    OnCloseSignIn onCloseSignIn;
	
    static SignInManager _signInManager;
	public static SignInManager Instance
	{
		get
		{
			// The instance is looked up in the scene only while the cached reference is null.
			if (_signInManager == null) 
			{
				_signInManager = GameObject.FindObjectOfType<SignInManager>();
			}
			return _signInManager;
		}   
	}

	private SignInContaiter mSignDaysContaiter;
	private GameEndEffect mSigbScene;

	public static bool IsSignClosed
	{
		get
		{
            bool isClosed = false;
			return isClosed;
		}
	}

	void Start() 
	{
	}

    private bool isOpened  = true;

    public static SignInManager CreateSignInUI(OnCloseSignIn callBack = null)
    {
        // The callback runs only when the saved sign-in date is today.
        if (SignInContaiter.mSignInfo.mTime == System.DateTime.Today)
        {
            if (callBack != null)
            {
                callBack();
            }
            return _signInManager;
        }

        ChangeDays();
        return _signInManager;
    }

    public static void ChangeDays()
    {
    }
}
