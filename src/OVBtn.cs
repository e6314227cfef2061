using UnityEngine;

public class OVBtn : MonoBehaviour
{

    public int btnType;

    // Use this for initialization
    void Start()
    {
        // Visibility is decided once at Start from ADManager for this btnType.
        bool isShow = ADManager.GetOppoBtn(btnType);
        if (isShow)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void onClick()
    {
        ADManager.ShowOppoUI(btnType);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
