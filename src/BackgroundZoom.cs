using UnityEngine;

/// <summary>
/// Moves the background against the magnifier so it looks zoomed under the lens.
/// </summary>
public class BackgroundZoom : MonoBehaviour
{
    public GameObject lupa;
    public float socivoAddX;
    public float socivoAddY;
    public float pomeraj;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Offset lens position times -pomeraj. For example, lens x 1 with socivoAddX 0 and pomeraj
        // 2 puts the background at x -2.
        float x = (lupa.transform.position.x + socivoAddX)* -pomeraj;
      
        float y = (lupa.transform.position.y + socivoAddY) * -pomeraj;
        transform.position = new Vector3(x, y, transform.position.z);
    }
}
