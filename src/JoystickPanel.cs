using UnityEngine;

public class JoyStickPanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("打开摇杆面板");
    }

    /// <summary>
    /// Logs every time the panel is shown, in addition to the base ShowMe.
    /// </summary>
    public override void ShowMe()
    {
        base.ShowMe();
        Debug.Log("打开摇杆面板2");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
