// Stand-in for the GSSdk ad plug-in, which is not rebuilt here: it shows no ads and only prints what
// would be shown.
using UnityEngine;

public class GSSdk
{
    static readonly GSSdk instance = new GSSdk();

    public static GSSdk Instance
    {
        get { return instance; }
    }

    public void ShowBanner()
    {
        Debug.Log("ad: banner shown");
    }

    public void HideBanner()
    {
        Debug.Log("ad: banner hidden");
    }

    public void ShowSequence(int sequence)
    {
        Debug.Log("ad: sequence " + sequence);
    }
}
