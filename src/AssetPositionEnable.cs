using UnityEngine;


/// <summary>
/// Shows fieldToTurnON while any active asset sits left of turnOnPositionX. It hides the field only
/// once every asset is inactive.
/// </summary>
public class AssetPositionEnable : MonoBehaviour //objekat na koji se menja pozicija ostalih asseta, aktivacija za kucice na stolu u lvl 14
{
    public GameObject[] assetsOnScene;
    public GameObject fieldToTurnON;
    public float turnOnPositionX;
    public float turnOnPositionY;

    bool allDectivate;
    bool enable;
    // Use this for initialization
    void Start()
    {
        allDectivate = true;
        enable = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (enable)
        {
            allDectivate = true;
            for (int i = 0; i < assetsOnScene.Length; i++)
            {

                if (assetsOnScene[i].activeInHierarchy)
                {
                    if (assetsOnScene[i].transform.localPosition.x < turnOnPositionX)
                    {
                        fieldToTurnON.SetActive(true);
                        allDectivate = false;
                        // Skips the second check, which would only set the same flag again.
                        continue;
                    }
                }
                // An active asset anywhere keeps the field from being hidden, even when it does
                // not turn it on.
                if (assetsOnScene[i].activeInHierarchy)
                    allDectivate = false;

            }
        }
        if (allDectivate && fieldToTurnON.activeInHierarchy)//nakon sto se objekti izvuku iz odredjenog regiona za aktivaciju, gasi se objekat za aktivaciju
        {
            fieldToTurnON.SetActive(false);
        }
    }
    public void EnableField(bool b)
    {
        fieldToTurnON.SetActive(b);
    }

}
