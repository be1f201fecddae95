using UnityEngine;

public class Polje : MonoBehaviour
{
    public int BrojPolja;
    /// <summary>
    /// Static, so every Polje shares one value, unlike BrojPolja.
    /// </summary>
    public static int Stanje = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
