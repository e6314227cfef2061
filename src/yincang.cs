using UnityEngine;
public class yincang : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Deactivating the object also stops its Update calls until something reactivates it.
    /// </summary>
    private void setYC()
    {
        gameObject.SetActive(false);
    }
}
