using UnityEngine;

/// <summary>
/// Shows all keypad number objects when clicked; they are never hidden here.
/// </summary>
public class KeyPadActive : MonoBehaviour
{
    public GameObject[] keypadNumbers;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnMouseDown()
    {
        for (int i = 0; i < keypadNumbers.Length; i++)
            keypadNumbers[i].gameObject.SetActive(true);
    }
}
