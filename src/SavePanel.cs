using UnityEngine;
using UnityEngine.UI;

public class SavePanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        GetControl<Button>("btn_Save").onClick.AddListener(() =>
        {
            // The input field's text is passed on unchecked, even when it is empty.
            MonoSingleton<GameManager>.GetInstance().SaveRank(GetControl<InputField>("InputField").text);
            // Saving also closes the panel, the same as btn_Close does.
            UIManager.GetInstance().HidePanel("SavePanel");
        });

        GetControl<Button>("btn_Close").onClick.AddListener(() =>
        {
            UIManager.GetInstance().HidePanel("SavePanel");
        });
    }

    // Update is called once per frame
    void Update()
    {
        

    }
}
